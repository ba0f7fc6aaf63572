/*
 * Holds one mercenary's server-side stats and state for the recruit and mercenary screens. Most
 * numeric values sit in ObscuredInt backing fields from the anti-cheat library, and public int
 * properties read and write them through its implicit conversions. The static config lives in
 * `model`. The sprite data is fetched lazily by `configId` through the sprite model manager and
 * cached. Room and grid placement use -1 as "unset", which is how `MercenInDungeon` tells whether
 * the mercenary is placed.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;

public class HKMercenBaseData
{
    public int id
    {
        get
        {
            return this._id;
        }
        set
        {
            this._id = value;
        }
    }

    public int configId
    {
        get
        {
            return this._configId;
        }
        set
        {
            this._configId = value;
        }
    }

    /// <summary>
    /// Looks the sprite data up by `configId` on the first read and caches it in `monstermodel`.
    /// Changing `configId` later does not refresh the cache. If the lookup returns null, nothing is
    /// cached, so the next read asks the manager again.
    /// </summary>
    public HKSpriteData monsterModel
    {
        get
        {
            if (this.monstermodel == null)
            {
                this.monstermodel = HKSingletonMonoBehaviour<HKSpriteBaseModelManager>.GetInstance().GetMonsterDataById(this.configId);
            }
            return this.monstermodel;
        }
    }

    public int starServer
    {
        get
        {
            return this._starServer;
        }
        set
        {
            this._starServer = value;
        }
    }

    public int resonanceServer
    {
        get
        {
            return this._resonanceServer;
        }
        set
        {
            this._resonanceServer = value;
        }
    }

    public int resonanceExpServer
    {
        get
        {
            return this._resonanceExpServer;
        }
        set
        {
            this._resonanceExpServer = value;
        }
    }

    public int level
    {
        get
        {
            return this._level;
        }
        set
        {
            this._level = value;
        }
    }

    public int haloId
    {
        get
        {
            return this._haloId;
        }
        set
        {
            this._haloId = value;
        }
    }

    public int haloLevel
    {
        get
        {
            return this._haloLevel;
        }
        set
        {
            this._haloLevel = value;
        }
    }

    public int index
    {
        get
        {
            return this._index;
        }
        set
        {
            this._index = value;
        }
    }

    public int loyalty
    {
        get
        {
            return this._loyalty;
        }
        set
        {
            this._loyalty = value;
        }
    }

    public int exp
    {
        get
        {
            return this._exp;
        }
        set
        {
            this._exp = value;
        }
    }

    public int nextExp
    {
        get
        {
            return this._nextExp;
        }
        set
        {
            this._nextExp = value;
        }
    }

    public int expAll
    {
        get
        {
            return this._expAll;
        }
        set
        {
            this._expAll = value;
        }
    }

    public int spellPoint
    {
        get
        {
            return this._spellPoint;
        }
        set
        {
            this._spellPoint = value;
        }
    }

    public int spellCount
    {
        get
        {
            return this._spellCount;
        }
        set
        {
            this._spellCount = value;
        }
    }

    public int hp
    {
        get
        {
            return this._hp;
        }
        set
        {
            this._hp = value;
        }
    }

    public int attack
    {
        get
        {
            return this._attack;
        }
        set
        {
            this._attack = value;
        }
    }

    public int defense
    {
        get
        {
            return this._defense;
        }
        set
        {
            this._defense = value;
        }
    }

    public int critical
    {
        get
        {
            return this._critical;
        }
        set
        {
            this._critical = value;
        }
    }

    public int critical_break
    {
        get
        {
            return this._critical_break;
        }
        set
        {
            this._critical_break = value;
        }
    }

    public int critical_multiple
    {
        get
        {
            return this._critical_multiple;
        }
        set
        {
            this._critical_multiple = value;
        }
    }

    public int critical_break_multiple
    {
        get
        {
            return this._critical_break_multiple;
        }
        set
        {
            this._critical_break_multiple = value;
        }
    }

    public int PowerValue
    {
        get
        {
            return this._PowerValue;
        }
        set
        {
            this._PowerValue = value;
        }
    }

    /// <summary>
    /// Treats -1 as "not in a room". Any other value, including 0, counts as being in a dungeon.
    /// </summary>
    public bool MercenInDungeon()
    {
        return this.m_roomId != -1;
    }

    /// <summary>
    /// `NonSerialized` keeps these obscured backing fields out of serializers that honour the
    /// attribute. Their values travel only through the properties above.
    /// </summary>
    [NonSerialized]
    private ObscuredInt _id;

    [NonSerialized]
    private ObscuredInt _configId;

    /// <summary>
    /// Starts true for every new instance.
    /// </summary>
    public bool unread = true;

    public HKMercenModel model;

    public bool m_netMercen = true;

    /// <summary>
    /// Cache behind `monsterModel`. It stays null until the first read, and stays null again after
    /// a lookup that returns null.
    /// </summary>
    private HKSpriteData monstermodel;

    [NonSerialized]
    private ObscuredInt _starServer;

    [NonSerialized]
    private ObscuredInt _resonanceServer;

    [NonSerialized]
    private ObscuredInt _resonanceExpServer;

    [NonSerialized]
    private ObscuredInt _level;

    [NonSerialized]
    private ObscuredInt _haloId;

    [NonSerialized]
    private ObscuredInt _haloLevel;

    /// <summary>
    /// Starts empty, never null. `HKMercenRecruitDetail.SetData` walks it in order and uses each
    /// Key as the skill id for one skill row; that method does not read the Value.
    /// </summary>
    public List<KeyValuePair<int, int>> spellData = new List<KeyValuePair<int, int>>();

    [NonSerialized]
    private ObscuredInt _index;

    [NonSerialized]
    private ObscuredInt _loyalty;

    [NonSerialized]
    private ObscuredInt _exp;

    [NonSerialized]
    private ObscuredInt _nextExp;

    [NonSerialized]
    private ObscuredInt _expAll;

    [NonSerialized]
    private ObscuredInt _spellPoint;

    [NonSerialized]
    private ObscuredInt _spellCount;

    [NonSerialized]
    private ObscuredInt _hp;

    [NonSerialized]
    private ObscuredInt _attack;

    [NonSerialized]
    private ObscuredInt _defense;

    [NonSerialized]
    private ObscuredInt _critical;

    [NonSerialized]
    private ObscuredInt _critical_break;

    [NonSerialized]
    private ObscuredInt _critical_multiple;

    [NonSerialized]
    private ObscuredInt _critical_break_multiple;

    [NonSerialized]
    private ObscuredInt _PowerValue;

    /// <summary>
    /// Like `m_roomId`, these start at -1, the value the code uses for "unset".
    /// </summary>
    [NonSerialized]
    public int m_indexH = -1;

    [NonSerialized]
    public int m_indexV = -1;

    /// <summary>
    /// Only `MercenInDungeon` reads this here. It returns true as soon as this holds anything other
    /// than -1.
    /// </summary>
    [NonSerialized]
    public int m_roomId = -1;
}
