/*
 * Drives one owner through StateBase states. SetCurrentState installs the first state, and
 * ChangeState exits it and enters the next while remembering the one left. UpdateState runs the
 * global state and then the current one on each update, passing the owner to every call.
 */
using UnityEngine;

namespace SingleGame
{
    public class StateMachine<T>
    {
        /// <summary>
        /// 拥有者
        /// </summary>
        private T _owner;

        /// <summary>
        /// 当前状态
        /// </summary>
        private StateBase<T> _currentState;

        /// <summary>
        /// 前状态
        /// </summary>
        private StateBase<T> _previousState;

        /// <summary>
        /// 全局状态
        /// </summary>
        private StateBase<T> _globalState;

        /// <summary>
        /// 可能要用到的物体
        /// </summary>
        private GameObject[] _objArray;
        public StateMachine(T t)
        {
            _owner = t;
            _currentState = null;
            _previousState = null;
            _globalState = null;
        }

        public void SetTargets(GameObject[] gos)
        {
            _objArray = gos;
        }

        public GameObject GetTarget(int index)
        {
            // An index at or past the end gives null.
            if (index >= _objArray.Length)
            {
                return null;
            }
            return _objArray[index];
        }

        /// <summary>
        /// Enters a state without calling Exit on the state it replaces and without recording it as
        /// previous. ChangeState ignores calls until this has set a current state.
        /// </summary>
        public void SetCurrentState(StateBase<T> state, StateParam param = null)
        {
            if (null == state)
            {
                Logger.Log("设置当前状态时，新状态是空");
                return;
            }
            _currentState = state;
            _currentState.owner = _owner;
            _currentState.Enter(_owner, param);
        }

        /// <summary>
        /// Passing null clears the global state; the old global state gets no Exit call.
        /// </summary>
        public void SetGlobalState(StateBase<T> state)
        {
            _globalState = state;
            if (null == state)
            {
                return;
            }
            _globalState.owner = _owner;
            _globalState.Enter(_owner, null);
        }

        public void ChangeState(StateBase<T> newstate, StateParam param = null)
        {
            if ((null == _currentState) || (newstate == null))
            {
                return;
            }
            // _currentState is assigned before Enter runs, so a ChangeState made from inside Enter
            // exits the state being entered and runs the next Enter nested within this call.
            _currentState.Exit(_owner);
            _previousState = _currentState;
            _currentState = newstate;
            _currentState.owner = _owner;
            _currentState.Enter(_owner, param);

        }

        /// <summary>
        /// Calling this twice returns to the starting state, because the state just left becomes
        /// the new previous one.
        /// </summary>
        public void ChangePreviousState()
        {
            ChangeState(_previousState, null);
        }

        public void UpdateState(float deltaTime, float realDeltaTime)
        {

            if (null != _globalState)
            {
                _globalState.Excute(_owner, deltaTime);
            }

            if (null != _currentState)
            {
                _currentState.Excute(_owner, deltaTime);
            }

        }

        public StateBase<T> GetCurState()
        {
            return _currentState;
        }
    }
}
