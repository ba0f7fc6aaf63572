/*
 * Resizes the UIWidget on the same GameObject to fit the UI camera's view. It does this once in
 * Start or on every OnEnable, depending on 更新方式. ReSet derives a reference size from the camera's
 * orthographicSize and stores it in screenSize. It then applies the branch chosen by 对齐方式: setting
 * the width, the height or both to that size, or multiplying both sides by a scale.
 */
using UnityEngine;

namespace Assets.CymeRix.HKModel.HKUI.L
{
    public class HKUIStreath : MonoBehaviour
    {
        /// <summary>
        /// Chooses which Unity callback triggers ReSet; the other callback returns without doing
        /// anything.
        /// </summary>
        public enum Type
        {
            Enable,
            Start,
        }
        public enum ReSizeType
        {
            宽填充,
            高填充,
            两者填充,
            根据高缩放,         //一般是左右
            根据宽缩放,         //一般是上下
        }
        public ReSizeType 对齐方式;
        public Type 更新方式;

        /// <summary>
        /// Filled by each ReSet: x is always 1920 and y is about 1080 × the UI camera's
        /// orthographicSize, rounded up.
        /// </summary>
        public ScreenSize screenSize = new ScreenSize();

        private UIWidget widget;

        void Start()
        {
            if (!(更新方式 == Type.Start))
                return;
            ReSet();
        }
        void OnEnable()
        {
            if (更新方式 != Type.Enable)
                return;
            ReSet();
        }

        void ReSet()
        {
            // Without a 2D root nothing is resized and screenSize keeps whatever values it last
            // had.
            UIRoot root = HKUIManager.Root2D;
            if (root == null)
                return;

            //先算目前手机屏幕偏差值
            float radio = 1f - Screen.height / 1080f;

            float viewradio = (1920f / 1080f) / UICamera.mainCamera.orthographicSize;
            // Algebraically 1920 / viewradio equals 1080 × orthographicSize, so an
            // orthographicSize of 1.25 gives about 1350, and CeilToInt rounds any fraction up.
            int h = Mathf.CeilToInt(1920f / viewradio);   //进一法
            int webh = h;
            int w = Mathf.CeilToInt(1920f);
            HKDebug.LogOrange("height:" + webh, "HKDEBUG");
            HKDebug.LogOrange("width:" + w, "HKDEBUG");
            screenSize.x = w;
            screenSize.y = webh;

            // The widget is fetched here rather than cached earlier, so every resize method below
            // relies on ReSet having run first.
            widget = GetComponent<UIWidget>();
            switch (对齐方式)
            {
                case ReSizeType.两者填充:
                    {
                        Full();
                    }
                    break;
                case ReSizeType.宽填充:
                    {
                        FullWight();
                    }
                    break;
                case ReSizeType.高填充:
                    {
                        FullHeight();
                    }
                    break;
                case ReSizeType.根据宽缩放:
                    RadiobyWidht();
                    break;
                case ReSizeType.根据高缩放:
                    RadiobyHeight();
                    break;
            }
        }

        void FullWight()
        {
            widget.width = screenSize.x;
        }
        void FullHeight()
        {
            widget.height = screenSize.y;
        }
        void Full()
        {
            widget.width = screenSize.x;
            widget.height = screenSize.y;
        }
        void RadiobyWidht()
        {
            // screenSize.x / 1920 is integer division, so scale is 2 minus the truncated quotient
            // and is always a whole number.
            int scale = 1 + (1 - screenSize.x / 1920);
            widget.width = widget.width * scale;
            widget.height = scale * widget.height;
        }

        void RadiobyHeight()
        {
            // Scale is the height relative to 1080. For example, a height of 1440 gives a scale of 1.333.
            float scale = screenSize.y / 1080f;
            // Both sides use the same factor, so a 300×200 widget at scale 1.333 becomes 400×267
            // after rounding.
            widget.width = Mathf.RoundToInt(widget.width * scale);
            widget.height = Mathf.RoundToInt(widget.height * scale);
        }
        public class ScreenSize
        {
            public int x;
            public int y;
        }
    }
}
