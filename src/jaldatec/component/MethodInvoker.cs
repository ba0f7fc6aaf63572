/*
 * A component that holds one InvokeData value for other code to read.
 */
using UnityEngine;
using jaldatec.system;

namespace jaldatec.component
{
    public class MethodInvoker : MonoBehaviour
    {
        public InvokeData Data;
    }
}
