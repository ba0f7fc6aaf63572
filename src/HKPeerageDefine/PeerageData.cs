/*
 * Holds a player's peerage state as a current level and a viewed level. Each property read turns
 * those levels into table rows through HKPeerageDataManager.
 */
namespace HKPeerageDefine
{
    public class PeerageData
    {
        public int currentLevel { get; set; }

        //当前拥有的爵位
        public PeerageModel currentModel { get { return HKPeerageDataManager.GetInstance().GetPeerageModelByLevel(currentLevel); } }

        //当前查看的爵位
        public PeerageModel ViewModel { get { return HKPeerageDataManager.GetInstance().GetPeerageModelByLevel(ViewLevel); } }

        /// <summary>
        /// Null when the current level is the top level.
        /// </summary>
        public PeerageModel NextModel { get { return HKPeerageDataManager.GetInstance().GetPeerageModelByLevel(currentLevel + 1); } }

        public int ViewLevel { get; set; }

        //是否满级
        public bool isMax
        {
            get
            {
                // True when the current level has no row, when the table is empty, or when the
                // level is at or above the row count. For example, with 10 rows and currentLevel
                // 10, the result is true.
                return currentModel == null ? true :
                    (HKPeerageDataManager.GetInstance().GetMaxLevel() == 0 ? true :
                    currentModel.level >= HKPeerageDataManager.GetInstance().GetMaxLevel());
            }
        }

        //当前爵位的奖励是否已领取
        public bool hasReceive;
    }
}
