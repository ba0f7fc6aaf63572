/// <summary>
/// Defines enums that classify buffs, plus integer bit flags for the actions a sprite can be barred
/// from.
/// </summary>
public class HKBuffDefine
{

    public enum HKBuffType
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 matches no member.
        /// </summary>
        ShuXing = 1,
        DingShen = 2,
        BaTi = 3,
        XuanYun = 4,
        BingDong = 5,
        XiXue = 6
    }

    public enum HKBuffTargetType
    {
        Self = 1,
        Enemy = 2,
        Friendly = 3,
    }

    public enum HKBuffStage
    {
        Birth,
        Duration,
        Dead,
    }

    public enum HKBuffLoopType
    {
        Once,
        Loop,
        Interval
    }

    public class HKSpriteDisableactionType
    {
        /// <summary>
        /// Each flag is a separate power of two from bit 1 up, so flags combine with | and are
        /// tested with &amp;. For example, DISABLE_MOVE | DISABLE_ROTATE = 8 + 64 = 72. Bit 0 is
        /// left unused.
        /// </summary>
        public static int DISABLE_ATTACK = (1 << 1);
        public static int DISABLE_SPELL = (1 << 2);
        public static int DISABLE_MOVE = (1 << 3);
        public static int DISABLE_ADD_BUFF = (1 << 4);
        public static int DISABLE_ANIMATOR = (1 << 5);
        public static int DISABLE_ROTATE = (1 << 6);
        public static int DISABLE_INJURED = (1 << 7);
    }
}
