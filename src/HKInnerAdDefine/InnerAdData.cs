/*
 * Plain data record for one in-house ad: title, background, model type, scale, parameters,
 * position, offset and player state.
 */
using System;

namespace HKInnerAdDefine
{
        /// <summary>
        /// 内部广告逻辑
        /// </summary>
    public class InnerAdData
    {
        public String title;
        public String backgroundName;
        public ModelType modelType;
        public float modelScale;
        public string modelParams;
        public ModelPoston modelPosion;
		public HKSpriteDefine.HKPlayerState occ;
        public string modelOffset;
    }

}
