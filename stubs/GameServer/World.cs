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
        private int nextAccount = 1, nextRole = 10001, nextItem = 1, nextMail = 1;

        public World()
        {
            Data = JsonSerializer.Deserialize<Data>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")),
                new JsonSerializerOptions { IncludeFields = true, PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower });
        }

        public static long Now => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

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
                CreateTime = Now, Position = (float[])Data.StartPosition.Clone(), Gold = Data.Gold, Diamond = Data.Diamond,
                Skills = start.Skills.Select(s => (int[])s.Clone()).ToList(), Tasks = Data.Tasks.Select(t => (int[])t.Clone()).ToList(),
                Titles = new List<int>(Data.Titles)
            };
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

        // Into the bag: onto a stack of the same model that has room (99 a stack), else at the first free place.
        public Item AddToBag(Role role, int model, int count)
        {
            Item item = role.Bag.FirstOrDefault(i => i.Model == model && i.Count + count <= 99);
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
        public string Name;
        public long CreateTime;
        public float[] Position;
        public Occupation Stats;
        public List<Item> Items = new List<Item>();
        public List<int[]> Skills, Tasks;
        public List<Mail> Mail = new List<Mail>();
        // Money, and how many of each limited shop id it has bought.
        public long Gold;
        public int Diamond;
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
        // The instance (map id) it is in, 0 in the city.
        public short Instance;
        // The best grade (stars) won in each instance it has passed.
        public Dictionary<int, int> Grades = new Dictionary<int, int>();
        // The activity rows whose reward it has claimed; whether it bought the growth fund.
        public HashSet<int> ActivityClaimed = new HashSet<int>();
        public bool FundBought;
        // The mercenaries it has recruited (id, table id), how many free common recruits it used and when the next
        // common / holy one is free (ms since 1970).
        public List<int[]> Mercens = new List<int[]>();
        public int FreeRecruits;
        public long FreeCommonAt, FreeHolyAt;

        // Positions 1-11 are worn, 12 on are the bag.
        public IEnumerable<Item> Body => Items.Where(i => i.Position <= 11);
        public IEnumerable<Item> Bag => Items.Where(i => i.Position >= 12);
        public string Avatar => string.Join(",", Body.Select(i => i.Model));
        public string Strengthen => string.Join(",", Body.Select(i => i.Strengthen));
        public string Stones => string.Join(",", Body.Select(i => ""));
    }

    /// <summary>A team: its id (the leader's id when made), its type (1 world boss, 2 guild boss, 3 rift), the members' ids, leader first.</summary>
    public class Team
    {
        public string Id;
        public int Type;
        public List<int> Members = new List<int>();
    }

    /// <summary>A guild: its members' places (0 leader .. 5 member) and who applied when (ms since 1970).</summary>
    public class Guild
    {
        public int Id, Icon, Grade = 1, Exp, MaxMembers = 30;
        public string Name, Notice = "";
        public Dictionary<int, int> Places = new Dictionary<int, int>();
        public Dictionary<int, long> Applicants = new Dictionary<int, long>();
    }

    public class Item
    {
        public int Id, Model, Position, Count, Strengthen;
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
        public int BagSize, NameTaken, NameEmpty, NoSuchRole, Gold, Diamond;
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
        public int Level, Hp, Atk, Def, Crt, CrtResistance, CrtMagnification, CrtMagnificationReduction, Power;
        public float MoveSpeed;
        public int[][] Skills, Body, Bag;
    }
}
