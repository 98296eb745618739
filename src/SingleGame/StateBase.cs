/*
 * Base for states run by StateMachine. The machine assigns owner before calling Enter, calls
 * Excute with the elapsed time on each update, and calls Exit before ChangeState leaves a state.
 * StateParam carries optional entry data.
 */
using UnityEngine;

namespace SingleGame
{
    public class StateBase<T>
    {
        public T owner;

        public StateBase()
        {
        }

        public virtual void Enter(T t, StateParam param)
        {
        }
        public virtual void Exit(T t)
        {

        }
        public virtual void Excute(T t, float deltaTime)
        {

        }


    }
    /// <summary>
    /// 状态参数类型
    /// </summary>
    public class StateParam
    {
        public Vector3 vecParam;
        public object[] param;
    }
}
