/*
 * Coroutine yield instruction that keeps waiting while Manager<T>.Current is still null.
 */
using UnityEngine;

namespace QuateRel
{
    public class WaitForManager<T> : CustomYieldInstruction
        where T : Manager<T>, new() 
    {
        public override bool keepWaiting => Manager<T>.Current == null;
    }
}
