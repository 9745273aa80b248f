// Stand-in of the door-access server: its in-memory state, seeded at start.
using System;
using System.Collections.Generic;
using System.Linq;
using Ralsaza.Client.ApiV1.Model.Passage;
using Ralsaza.Client.Model;

namespace RalsazaServer
{
    public sealed class User
    {
        public string Name, Password, SecurityCode = NewCode();
        public int Api;
        public bool Admin;
        public DateTime Created;

        public static string NewCode()
        {
            return Guid.NewGuid().ToString("N");
        }
    }

    public sealed class Door
    {
        public int Id, Battery;
        public string Name;
        public bool IsClosed, IsLocked;
    }

    public sealed class State
    {
        static readonly (string Type, string Path)[] V1 =
        {
            ("ListLocks", "v1/locks"), ("GetLockStatus", "v1/locks"), ("GetBatteryLevel", "v1/locks"), ("Lock", "v1/lock"),
            ("Unlock", "v1/unlock"), ("GetJourNumbers", "v1/journumbers"), ("ListKeys", "v1/keys"), ("ListServiceKeys", "v1/servicekeys"),
            ("ListEventLogs", "v1/logs"), ("ActivateKeys", "v1/keys/activate"), ("BlockKeys", "v1/keys/block"),
            ("CreateUsercode", "v1/keys"), ("UpdateKey", "v1/keys"), ("DeleteKey", "v1/keys")
        };

        static readonly (string Type, string Path)[] V0 =
        {
            ("ListEventLogs", "v0/logs"), ("ListKeys", "v0/keys"), ("GetJourNumbers", "v0/journumbers"), ("GetLockStatus", "v0/status"),
            ("Lock", "v0/lock"), ("Unlock", "v0/unlock"), ("ActivateKeys", "v0/keys"), ("BlockKeys", "v0/keys")
        };

        public readonly List<User> Users = new List<User>
        {
            new User { Name = "admin", Password = "Admin123", Api = 1, Admin = true, Created = new DateTime(2021, 3, 1) },
            new User { Name = "limited", Password = "Limited123", Api = 1, Created = new DateTime(2022, 9, 15) },
            new User { Name = "admin0", Password = "Admin0pass", Api = 0, Admin = true, Created = new DateTime(2016, 5, 20) }
        };

        public readonly List<Door> Doors = new List<Door>
        {
            new Door { Id = 1, Name = "Front door", IsClosed = true, Battery = 80 },
            new Door { Id = 2, Name = "Back door", Battery = 5 }
        };

        public readonly List<DoormanKey> Keys = new List<DoormanKey>();

        public readonly List<DoormanLog> Logs = new List<DoormanLog>();

        public readonly List<JourNumber> JourNumbers = new List<JourNumber>
        {
            new JourNumber { Name = "Helpline", Number = "+4722000000" },
            new JourNumber { Name = "Caretaker", Number = "+4790000000" }
        };

        public State()
        {
            AddKey(KeyType.Key, "Anna's key", "4821", true, true);
            AddKey(KeyType.Code, "Cleaner", "482913", true, false);
            AddKey(KeyType.Code, "Painter", "730155", false, false);
            AddKey(KeyType.ServiceKey, "Service key", "9090", true, true);
            AddKey(KeyType.UnblockableKey, "Caretaker", "1357", true, true);
            AddKey(KeyType.SpareKey, "Spare key", "2468", false, false);
            var now = DateTime.UtcNow;
            Log(1, "KeyUsed", "Opened with a key", "Anna's key", now.AddDays(-1).AddHours(-2));
            Log(1, "Locked", "Locked from the app", "admin", now.AddDays(-1));
            Log(2, "CodeUsed", "Opened with a code", "Cleaner", now.AddMinutes(-30));
            Log(1, "Unlocked", "Unlocked from the app", "admin", now.AddMinutes(-10));
        }

        public IEnumerable<(string Type, string Path)> Functions(User user)
        {
            return user.Api == 0 ? V0 : user.Admin ? V1 : V1.Take(6);
        }

        public Account Account(User user, string url)
        {
            return new Account
            {
                SecurityCode = user.SecurityCode,
                Modules = new[]
                {
                    new Module
                    {
                        Type = "Passage", Name = "Front door", Description = "Door access",
                        Functions = Functions(user).Select(f => new Function { Type = f.Type, Access = f.Type == "Unlock" ? "PasswordRequired" : "SecurityCode", Url = url + f.Path }).ToList()
                    }
                },
                TypeValue = user.Admin ? Ralsaza.Client.Model.Account.AccountType.Administrator : Ralsaza.Client.Model.Account.AccountType.Limited,
                Type = user.Admin ? "Administrator" : "Limited",
                AccountCreatedTime = user.Created.ToString("yyyy-MM-dd"),
                ChangePasswordUrl = url + "account/password",
                PasswordRequirementReqexp = @"^(?=.*[a-z])(?=.*[A-Z])(?=.*\d).{7,}$",
                PasswordRequirementDescription = "At least 7 characters, with lower case and upper case letters and digits",
                ApiVersion = user.Api
            };
        }

        public int AddKey(KeyType type, string name, string code, bool active1, bool active2)
        {
            var locks = Doors.Select(d => new DoormanLock { Id = d.Id, Name = d.Name }).ToList();
            var key = new DoormanKey
            {
                Id = Keys.Select(k => k.Id).DefaultIfEmpty().Max() + 1, Type = type, Name = name, Code = new Code { Value = code }, AllowLogging = true,
                ActiveLocks = locks.Where(l => l.Id == 1 ? active1 : active2).ToList(), InactiveLocks = locks.Where(l => l.Id == 1 ? !active1 : !active2).ToList()
            };
            Keys.Add(key);
            return key.Id;
        }

        /// <summary>Moves the key's locks (all, or the one given) between inactive and active.</summary>
        public void Move(DoormanKey key, bool activate, int lockId = 0)
        {
            var (from, to) = activate ? (key.InactiveLocks, key.ActiveLocks) : (key.ActiveLocks, key.InactiveLocks);
            var moving = from.Where(l => lockId == 0 || l.Id == lockId).ToList();
            (from, to) = (from.Except(moving).ToList(), to.Concat(moving).ToList());
            (key.ActiveLocks, key.InactiveLocks) = activate ? (to, from) : (from, to);
        }

        public void Log(int lockId, string type, string description, string by, DateTime time)
        {
            Logs.Insert(0, new DoormanLog { LockId = lockId, EventType = type, EventTypeDescription = description, PerformedBy = by, Time = time });
        }
    }
}
