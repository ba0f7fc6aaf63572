/*
 * Holds one Action<object> callback, set by the constructor and exposed through a public,
 * reassignable field.
 */
using System;

public class HKHixFixEventHandler{

	public Action<object> exec;
	public HKHixFixEventHandler(Action<object> execParam){
		this.exec = execParam; 
	}

}
