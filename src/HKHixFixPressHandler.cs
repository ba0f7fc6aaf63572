/*
 * Holds one Action in the public exec field, set by the constructor and callable later.
 */
using System;

public class HKHixFixPressHandler
{
   public Action exec = null;

   public HKHixFixPressHandler(Action action)
   {
      exec = action;
   }
}
