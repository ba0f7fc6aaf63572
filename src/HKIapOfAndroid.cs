/*
 * Declares an empty public class that holds no fields and no methods.
 */
using UnityEngine;

public class HKIapOfAndroid {

}
