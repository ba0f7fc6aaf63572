/*
 * Base class for UI logic objects. The constructor stores the owning HKUIInterface and registers
 * the instance with HKUIManager under its UILogicType. UIEvent later routes a button event type to
 * one of the virtual handlers that subclasses override. The lifecycle hooks are empty defaults, so
 * a subclass overrides only what it needs.
 */
using UnityEngine;
namespace Assets.CymeRix.HKModel.HKUI.L
{
    public class HKUIBaseL
    {

        /// <summary>
        /// 这个在编辑器模式无法显示
        /// </summary>
        public HKUIInterface Interface;

        public HKUIBaseL(UILogicType _type, HKUIInterface _interface)
        {
            Interface = _interface;
            HKUIManager.Regist(_type, this);
        }


        public void UIEvent(UIButtonType type)
        {
            // Clears the manager's returnParam before every dispatch, so a handler never sees a
            // value left by the previous event.
            HKSingletonMonoBehaviour<HKUIManager>.GetInstance().returnParam = null;
            // A UIButtonType value not listed in these cases falls through and no handler runs.
            switch (type)
            {
                case UIButtonType.按压:
                    OnPress();
                    break;
                case UIButtonType.单击:
                    OnClick();
                    break;
                case UIButtonType.双击:
                    OnDoubleClick();
                    break;
                case UIButtonType.拖拽:
                    OnDrag();
                    break;
            }
        }



        public virtual void OnClick()
        {
        }

        public virtual void OnPress()
        {
        }

        public virtual void OnDoubleClick()
        {
        }

        public virtual void OnDrag()
        {
        }

        public virtual void OnEnable()
        {
        }

        public virtual void OnDisable()
        {
        }

        public virtual void Update()
        {
        }
    }

}
