// Stand-in for the game server's memory: the accounts, their roles and the connected sessions, kept for the run;
// a new role takes its starting state from data.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
    public class World
    {
        public readonly Data Data;
        public readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
        public readonly List<Session> Sessions = new List<Session>();
        public readonly List<Guild> Guilds = new List<Guild>();
        public readonly List<Team> Teams = new List<Team>();
        // Whether the in-game promotion is pushed at login (the setting HKPromotion), and whether LeiTai is open (HKLeiTai).
        public bool Promotion, LeiTai;
        // The arena's and LeiTai's time limit (ms from the fight's start, 101303): the clients' 3.5 s count-in and their
        // 3 minutes (the fight windows' LiveTime).
        public int FightLimit = 183500;
        // The world boss's health and the hurt each role has done it since it last came up.
        public int BossHp;
        public Dictionary<int, int> BossHurt = new Dictionary<int, int>();
        // The ladder: role ids by rank, the first is rank 1.
        public readonly List<int> Ladder = new List<int>();
        // The ladder's fights: {ms since 1970, challenger, challenged, result (0 lost, 1 draw, 2 won), the challenger's new rank
        // (0 unchanged), the challenged role's rank after}.
        public readonly List<long[]> LadderLog = new List<long[]>();
        // The rifts (id = difficulty, 1 and 2) and the ids of the roles defending each; when they opened (ms, the server's
        // start; each time they end they open again).
        public long RiftOpened = Now;
        public readonly Dictionary<int, List<int>> Rifts = new Dictionary<int, List<int>> { [1] = new List<int>(), [2] = new List<int>() };
        // Each rift's attackers; the rift whose scene a role is in; when a role began defending (ms).
        public readonly Dictionary<int, List<int>> RiftAttackers = new Dictionary<int, List<int>> { [1] = new List<int>(), [2] = new List<int>() };
        public readonly Dictionary<int, int> InRift = new Dictionary<int, int>();
        public readonly Dictionary<int, long> RiftSince = new Dictionary<int, long>();
        // The roles applying to defend each rift, and the roles each role entered its rift scene with.
        public readonly Dictionary<int, List<int>> RiftApplicants = new Dictionary<int, List<int>> { [1] = new List<int>(), [2] = new List<int>() };
        public readonly Dictionary<int, RiftHandlers.Group> RiftGroups = new Dictionary<int, RiftHandlers.Group>();
        private int nextAccount = 1, nextRole = 10001, nextItem = 1, nextMail = 1;

        public World()
        {
            Data = JsonSerializer.Deserialize<Data>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")),
                new JsonSerializerOptions { IncludeFields = true, PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower });
        }

        public static long Now => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

        // The rows of one of the client's tables, copied beside the program (its list "Datas", or as named).
        public static IEnumerable<JsonElement> Table(string file, string list = "Datas") =>
            JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, file))).RootElement.GetProperty(list).EnumerateArray();

        public IEnumerable<Role> Roles => Accounts.Values.SelectMany(a => a.Roles);

        // Any name signs in: an account is made the first time its name is seen.
        public Account SignIn(string name)
        {
            Account account;
            if (!Accounts.TryGetValue(name, out account))
            {
                Accounts[name] = account = new Account { Id = (nextAccount++).ToString() };
            }
            return account;
        }

        public Role NewRole(string name, int occupation, int icon)
        {
            Occupation start = Data.Occupations[occupation.ToString()];
            var role = new Role
            {
                Id = nextRole++, Name = name, Occupation = occupation, Icon = icon, Level = start.Level, Stats = start,
                CreateTime = Now, Position = (float[])Data.StartPosition.Clone(), Gold = Data.Gold, Diamond = Data.Diamond, TitleIntegral = Data.TitleIntegral,
                Vigor = Data.Vigor, MaxVigor = Data.MaxVigor,
                Skills = start.Skills.Select(s => (int[])s.Clone()).ToList(), Tasks = Data.Tasks.Select(t => (int[])t.Clone()).ToList(),
                Titles = new List<int>(Data.Titles)
            };
            role.Passives = SkillHandlers.Learnt(occupation);
            foreach (int[] body in start.Body)
            {
                role.Items.Add(new Item { Id = nextItem++, Model = body[0], Position = body[1], Count = 1 });
            }
            foreach (int[] bag in start.Bag)
            {
                role.Items.Add(new Item { Id = nextItem++, Model = bag[0], Position = 12 + role.Items.Count(i => i.Position >= 12), Count = bag[1] });
            }
            foreach (Mail mail in Data.Mail)
            {
                role.Mail.Add(new Mail { Id = nextMail++, Time = Now, Title = mail.Title, Content = mail.Content, Gold = mail.Gold, Diamond = mail.Diamond, Items = mail.Items });
            }
            return role;
        }

        // Into the bag: onto a stack of the same model that has room (the model's num a stack: 1 for equipment), else at the
        // first free place.
        public Item AddToBag(Role role, int model, int count)
        {
            Item item = role.Bag.FirstOrDefault(i => i.Model == model && i.Count + count <= BagHandlers.Models[model].GetProperty("num").GetInt32());
            if (item == null)
            {
                int position = 12;
                while (role.Items.Any(i => i.Position == position))
                {
                    position++;
                }
                role.Items.Add(item = new Item { Id = nextItem++, Model = model, Position = position });
            }
            item.Count += count;
            return item;
        }
    }

    public class Account
    {
        public string Id;
        public int LastRoleId;
        public List<Role> Roles = new List<Role>();
    }

    public class Role
    {
        public int Id, Occupation, Icon, Level, Exp;
        // The element it has chosen (1-6; 0 none).
        public int Element;
        public string Name;
        public long CreateTime;
        public float[] Position;
        public Occupation Stats;
        public List<Item> Items = new List<Item>();
        public List<int[]> Skills, Tasks;
        // Its passive skills (id -> level).
        public Dictionary<int, int> Passives;
        public List<Mail> Mail = new List<Mail>();
        // Money, and how many of each limited shop id it has bought.
        public long Gold;
        public int Diamond;
        // Its honour (property 18): what the arena, ladder and hunt-kill results report, paid in the arena shop.
        public int Honor;
        // Its guild contribution (property 107), the altar donations it made today (gold, diamonds, more diamonds) and
        // the altar chests it has opened.
        public int Donation;
        public int[] AltarUsed = new int[3];
        public List<int> AltarGifts = new List<int>();
        // The guild's offline gold it has taken, and when it last took it (ms since 1970).
        public int OfflineTaken;
        public long OfflineTakenAt;
        // The day (days since 1970) of its last 炼狱秘境 fight and its fights that day; whether it is in that fight's scene.
        public long GuildBossDay;
        public int GuildBossFights;
        public bool InGuildBoss;
        public Dictionary<int, int> ShopBought = new Dictionary<int, int>();
        // The gift codes it has used.
        public HashSet<string> UsedCodes = new HashSet<string>();
        // The sign ids it has claimed.
        public List<int> Signed = new List<int>();
        // The title ids it holds, the one whose stats it takes and the one shown over its head (0 none).
        public List<int> Titles;
        public int Title, ShownTitle;
        // Friends: the friends' ids, who asked to be its friend, whom it blocks; when it last went off line.
        public List<int> Friends = new List<int>(), FriendRequests = new List<int>(), Forbidden = new List<int>();
        public long LastSeen;
        // Its recent contacts: the roles it has written to or been written by in private chat.
        public HashSet<int> Contacts = new HashSet<int>();
        // Stamina between friends: the day (days since 1970) of its counts, the friends it gave stamina that day and the
        // gifts it took that day; the givers whose gift waits for it (one id a gift).
        public long SpDay;
        public List<int> SpGiven = new List<int>(), SpWaiting = new List<int>();
        public int SpTaken;
        // The instance (map id) it is in, 0 in the city.
        public short Instance;
        // How many times its hero died in that instance.
        public int Deaths;
        // The best grade (stars) won in each instance it has passed.
        public Dictionary<int, int> Grades = new Dictionary<int, int>();
        // Its fastest pass (s) of each instance it has passed.
        public Dictionary<int, int> PassTimes = new Dictionary<int, int>();
        // How many times it left each instance (the branch instances count their entries).
        public Dictionary<int, int> Entries = new Dictionary<int, int>();
        // How many times it cleared each branch instance quickly (101114), for diamonds.
        public Dictionary<int, int> QuickClears = new Dictionary<int, int>();
        // The chapter star boxes it has taken.
        public HashSet<int> StarBoxes = new HashSet<int>();
        // The activity rows whose reward it has claimed; whether it bought the growth fund.
        public HashSet<int> ActivityClaimed = new HashSet<int>();
        public bool FundBought;
        // Whether it took the rebate pack (特惠礼包).
        public bool YhlbTaken;
        // The diamonds it has recharged (its VIP level), the VIP levels whose gift it took and whose pack it bought.
        public int Recharged;
        public List<int> VipGifts = new List<int>(), VipBought = new List<int>();
        // Its liveness points, the liveness boxes it has taken and how often it did each liveness row (id -> count).
        public int Liveness;
        public List<int> LivenessBoxes = new List<int>();
        public Dictionary<int, int> LivenessDone = new Dictionary<int, int>();
        // The daily and carnival tasks whose reward was taken; how often it did each daily task (id -> count).
        public HashSet<int> CarnivalTaken = new HashSet<int>();
        public Dictionary<int, int> Daily = new Dictionary<int, int>();
        // How many task targets it has taken (the next one is shown).
        public int Target;
        // Its novice tasks past to do: id → 2 (done, its reward waiting) or 3 (taken).
        public Dictionary<int, int> Novice = new Dictionary<int, int>();
        // Arena: its 1v1 wins, losses and draws, its arena score, the role matched.
        public int PvpWins, PvpLosses, PvpDraws, PvpScore = 1000;
        public Role PvpRival;
        // Whether the rune (神符) is up in its arena fight, and whether that fight is a duel (切磋, counting nothing).
        public bool PvpRune, PvpSpar;
        // When its arena or LeiTai fight started (ms since 1970; 0 none on).
        public long FightAt;
        // The mercenaries it has recruited (id, table id, fight place, star, resonance level, resonance exp, level, exp,
        // halo, halo level), the fight places open, how many free common recruits it used and when the next common /
        // holy one is free (ms since 1970), its holy recruits.
        public List<int[]> Mercens = new List<int[]>();
        public int FreeRecruits, MercenPlaces = 1, HolyRecruits;
        public long FreeCommonAt, FreeHolyAt;
        // Its mercenaries' skill level and spell points, by mercenary id (MercenHandlers.Spell).
        public Dictionary<int, int[]> MercenSpells = new Dictionary<int, int[]>();
        // The skills its mercenaries learnt from a reel (MercenHandlers.LearnSkill), by mercenary id.
        public Dictionary<int, List<int>> MercenReels = new Dictionary<int, List<int>>();
        // Its soul forms (灵魂双生): form (1 fire, 2 thunder, 3 poison, 4 light, 5 ice, 6 wind) -> { column (1-based, 0 not
        // chosen), level row id, exp }.
        public Dictionary<int, int[]> Forms = Enumerable.Range(1, 6).ToDictionary(f => f, f => new[] { 0, f * 100 + 1, 0 });
        // Its forms' skills raised past level 1 (skill id -> level; TurnedHandlers.SkillUpgrade).
        public Dictionary<int, int> FormSkills = new Dictionary<int, int>();
        // Whether the worn fashion weapon, coat and wing are hidden (1) or shown (0).
        public byte[] FashionHidden = new byte[3];
        // The peerage rank, whether its gift is taken, and the title integral that pays a rise.
        public int Peerage = 1, TitleIntegral;
        public bool PeerageReceived;
        // In the bath of holy light: whether it stands in it, since when (or its last reward), the rewards it got.
        public bool InBath;
        public long BathAt;
        public int BathCount;
        // The day (days since 1970) of its last world boss entry and how many entries it used that day; whether it is in the
        // boss's scene (from its ready there until it is back in the city).
        public long BossDay;
        public int BossEntries;
        public bool InWorldBoss;
        // Ladder: the role it is challenging.
        public int LadderRival;
        // Its ladder layout: {place 1-5, mercenary id} a mercenary placed.
        public List<int[]> Layout = new List<int[]>();
        // The dice dungeon: its dice left (40: the six rooms take about 37 throws), the room (1-6), the cell it stands on
        // (0-20) and the number its next throw shows.
        public int QrDice = 40, QrRoom = 1, QrIndex, QrNext = QueRomitHandlers.Die();
        // Hunt-kill: how many times it ranked 1st .. 5th; its match's robots and its past matches (when, and each one's rank,
        // occupation, name, level and kills).
        public int[] HuntRanks = new int[5];
        public List<(int Job, string Name)> HuntRobots = new List<(int, string)>();
        public List<(long Time, List<(int Rank, int Job, string Name, int Level, int Kills)> Rows)> HuntRecords =
            new List<(long, List<(int, int, string, int, int)>)>();
        // LeiTai: its score, whether it was invited, has joined, is in a fight, and against whom.
        public int LeiTaiScore;
        public bool LeiTaiInvited, LeiTaiJoined, LeiTaiFight;
        public Role LeiTaiRival;
        // The mercenary dungeon: its level, its matches today, what it placed ({type, id, room, h, v, placed since (ms since
        // 1970)}: type 0 a mercenary, 1 a trap, which adds its trap type).
        public int DungeonLevel = 1, DungeonMatches;
        public List<long[]> DungeonModels = new List<long[]>();
        // Its diamond chests: the count the client holds (those waiting and those taken since its dungeon last loaded), how
        // many of them were taken, and since when the next is counted.
        public int DungeonChests, DungeonChestsTaken;
        public long DungeonChestAt = World.Now;
        // Its dungeon attack: the role attacked and the gold looted so far; its reports ({battle id, 0 attack 1 defence, other
        // role, 1 won, gold, message id}).
        public int DungeonRival, DungeonLoot;
        public List<int[]> DungeonReports = new List<int[]>();
        // The trial (试炼之地): the mercenary on each of its three places (0: none), its best wave on each level (1-3), its
        // entries used today (less those bought), and in a fight: the level, the last wave sent and the rune's hp; when it
        // last skipped waves, and in a fight the uses of each skill paid for with diamonds.
        public int[] TrialMercens = new int[3], TrialBest = new int[3];
        public int TrialEntries, TrialId, TrialRound, TrialRune;
        public long TrialSkipped;
        public Dictionary<int, int> TrialPaid = new Dictionary<int, int>();
        // How many of each kind (HKBuySpConfirmUI.styleTypeDefine) it bought for diamonds today.
        public Dictionary<int, int> DiamondBought = new Dictionary<int, int>();
        // The guild shop: when its goods next come again (ms since 1970) and the refreshes it paid for today.
        public long GuildShopDue;
        public int GuildShopRefreshes;
        // Its energy (体力) and the most it holds; a trial entry takes 5.
        public int Energy = 100, MaxEnergy = 100;
        // Its PvP vigor (精力) and the most it holds, from data.json: a 1v1 match takes 3, a ladder challenge 10, a hunt-kill
        // match and LeiTai 20 each.
        public int Vigor, MaxVigor;

        // Positions 1-11 are worn, 12 on are the bag.
        public IEnumerable<Item> Body => Items.Where(i => i.Position <= 11);
        public IEnumerable<Item> Bag => Items.Where(i => i.Position >= 12);
        public string Avatar => string.Join(",", Body.Select(i => i.Model));
        public string Strengthen => string.Join(",", Body.Select(i => i.Strengthen));
        public string Stones => string.Join(",", Body.Select(i => i.StoneIds));
    }

    /// <summary>A team: its id (the leader's id when made), its type (1 world boss, 2 guild boss, 3 rift), the members' ids, leader first.</summary>
    public class Team
    {
        public string Id;
        public int Type;
        public List<int> Members = new List<int>();
    }

    /// <summary>A guild: its members' places (0 leader .. 5 member), who applied when (ms since 1970) and its log.</summary>
    public class Guild
    {
        public int Id, Icon, Grade = 1, Welfare = 1, Exp, MaxMembers = 30;
        public string Name, Notice = "";
        public Dictionary<int, int> Places = new Dictionary<int, int>();
        public Dictionary<int, long> Applicants = new Dictionary<int, long>();
        // The log: when (ms since 1970), and the guild_log_model id with its parameters, comma-separated.
        public List<KeyValuePair<long, string>> Log = new List<KeyValuePair<long, string>>();
        // Today's altar progress (the donations' sum).
        public int AltarProgress;
        // The mercenary-soul requests {id, role, soul model, donor (0 none), when (s)}, and each member's donations.
        public List<int[]> MercenRequests = new List<int[]>();
        public Dictionary<int, int> MercenDonated = new Dictionary<int, int>();
        // 炼狱秘境: the stage the guild is on and the highest it reached, the hurt taken by that stage's monsters (monster id
        // -> hurt), each member's hurt and fights (role id -> {hurt, fights}).
        public int BossLevel = 1, BossMax = 1;
        public Dictionary<int, int> BossHurts = new Dictionary<int, int>();
        public Dictionary<int, int[]> BossRecord = new Dictionary<int, int[]>();
        // The reset its leader chose for the stages (0 none, 1 normal, 2 super); how roles join (0 freely, 1 by applying,
        // 2 none) and the level they need (an index of 0, 20, 30 .. 60); the roles invited.
        public int BossReset, JoinType = 1, JoinGrade;
        public HashSet<int> Invited = new HashSet<int>();
    }

    public class Item
    {
        public int Id, Model, Position, Count, Strengthen;
        // The stone slots opened on an equipment: the stone's model in each, 0 empty.
        public List<int> Stones = new List<int>();
        public string StoneIds => string.Join(";", Stones);
        // The equipment's magic properties ({key, value}; null: its model's, EquipHandlers) and a refine not yet saved.
        public List<int[]> Magic, Rolled;
    }

    public class Mail
    {
        public int Id, Gold, Diamond;
        public bool Read;
        public long Time;
        public string Title, Content;
        public int[][] Items = new int[0][];
    }

    /// <summary>data.json: the server list, where and how a new role starts, the error codes the stand-in answers.</summary>
    public class Data
    {
        public string[] Servers;
        public float[] StartPosition;
        public int BagSize, NameTaken, NameEmpty, NoSuchRole, Gold, Diamond, TitleIntegral, Vigor, MaxVigor;
        public Dictionary<string, Occupation> Occupations;
        public List<int[]> Tasks;
        public int[] Titles;
        public List<Mail> Mail;
        public Dictionary<string, string> GameParams;
    }

    /// <summary>An occupation's level and stats (named as the client's occupation_level table), skills {id, level, key},
    /// worn items {model, position} and bag items {model, count}.</summary>
    public class Occupation
    {
        public int Level, Hp, Atk, Def, Crt, CrtResistance, CrtMagnification, CrtMagnificationReduction;
        public float MoveSpeed, TurnedTime;
        public int[][] Skills, Body, Bag;

        // The power: each stat weighed by the client's power_config row of its property (1 hp, 9 attack, 10 defence,
        // 11-14 the crits), the sum cut to an int, as the client counts a mercenary soul's power.
        public int Power => (int)(Hp * Weight[1] + Atk * Weight[9] + Def * Weight[10] + Crt * Weight[11] + CrtResistance * Weight[12]
            + CrtMagnification * Weight[13] + CrtMagnificationReduction * Weight[14]);
        private static readonly Dictionary<int, float> Weight = World.Table("power_config.json")
            .ToDictionary(r => r.GetProperty("property_id").GetInt32(), r => r.GetProperty("exchange_value").GetSingle());
    }
}
