// Stand-in of the door-access server: HTTPS on 127.0.0.1 (settings Server:Address, Server:Port), answering the library's calls.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Ralsaza.Client.ApiV1.Model.Passage;
using Ralsaza.Client.Model;
using V0 = Ralsaza.Client.ApiV0.Model.Passage;

namespace RalsazaServer
{
    public static class Server
    {
        public static void Main(string[] args)
        {
            Create(args).Run();
        }

        /// <summary>The server with fresh state; "--Server:Port=0" picks a free port (read it from Urls after start).</summary>
        public static WebApplication Create(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            var address = IPAddress.Parse(builder.Configuration["Server:Address"] ?? "127.0.0.1");
            var port = int.Parse(builder.Configuration["Server:Port"] ?? "5443");
            var dir = AppContext.BaseDirectory;
            var certificate = X509Certificate2.CreateFromPemFile(Path.Combine(dir, "localhost.crt"), Path.Combine(dir, "localhost.key"));
            builder.WebHost.ConfigureKestrel(o => o.Listen(address, port, l => l.UseHttps(certificate)));
            var app = builder.Build();
            var s = new State();

            app.MapGet("/", c => Call(s, c, 0, null, (u, _) => Json(s.Account(u, Url(c)))));
            app.MapPost("/account/password", c => Call(s, c, 0, "ChangePassword", (u, body) =>
            {
                u.Password = body;
                u.SecurityCode = User.NewCode();
                return Results.Text(u.SecurityCode);
            }));

            app.MapGet("/v1/locks", c => Call(s, c, 1, "ListLocks", (u, _) => Json(s.Doors.Select(d => new DoormanLock
            {
                Id = d.Id, Name = d.Name, StatusUrl = $"{Url(c)}v1/locks/{d.Id}/status", BatteryStatusUrl = $"{Url(c)}v1/locks/{d.Id}/battery"
            }))));
            app.MapGet("/v1/locks/{id:int}/status", (HttpContext c, int id) => Call(s, c, 1, "GetLockStatus", (u, _) =>
                Found(s.Doors.Find(d => d.Id == id), d => Json(new DoormanLockStatus { IsClosed = d.IsClosed, IsLocked = d.IsLocked }))));
            app.MapGet("/v1/locks/{id:int}/battery", (HttpContext c, int id) => Call(s, c, 1, "GetBatteryLevel", (u, _) =>
                Found(s.Doors.Find(d => d.Id == id), d => Json(new DoormanBatteryStatus { BatteryLevel = d.Battery + "%", IsCritical = d.Battery < 10 }))));
            app.MapPost("/v1/lock", c => Call(s, c, 1, "Lock", (u, body) => SetLocked(s, u, int.Parse(body), true)));
            app.MapPost("/v1/unlock", c => Call(s, c, 1, "Unlock", (u, body) => SetLocked(s, u, int.Parse(body), false)));
            app.MapGet("/v1/journumbers", c => Call(s, c, 1, "GetJourNumbers", (u, _) => Json(s.JourNumbers)));
            app.MapGet("/v1/logs", c => Call(s, c, 1, "ListEventLogs", (u, _) => Json(s.Logs)));
            app.MapGet("/v1/keys", c => Call(s, c, 1, "ListKeys", (u, _) => Json(s.Keys)));
            app.MapGet("/v1/keys/{id:int}", (HttpContext c, int id) => Call(s, c, 1, "ListKeys", (u, _) => Found(s.Keys.Find(k => k.Id == id), Json)));
            app.MapGet("/v1/servicekeys/{id:int}", (HttpContext c, int id) => Call(s, c, 1, "ListServiceKeys", (u, _) =>
                Found(s.Keys.Find(k => k.Id == id && k.Type == KeyType.ServiceKey), Json)));
            app.MapPost("/v1/keys/activate", c => Call(s, c, 1, "ActivateKeys", (u, body) => Move(s, int.Parse(body), true, 0)));
            app.MapPost("/v1/keys/block", c => Call(s, c, 1, "BlockKeys", (u, body) => Move(s, int.Parse(body), false, 0)));
            app.MapPost("/v1/keys", c => Call(s, c, 1, "CreateUsercode", (u, body) =>
            {
                var key = JsonConvert.DeserializeObject<DoormanKey>(body);
                return Update(s, key, s.AddKey(key.Type, null, null, false, false));
            }));
            app.MapPut("/v1/keys", c => Call(s, c, 1, "UpdateKey", (u, body) =>
            {
                var key = JsonConvert.DeserializeObject<DoormanKey>(body);
                return Update(s, key, key.Id);
            }));
            app.MapDelete("/v1/keys", c => Call(s, c, 1, "DeleteKey", (u, body) =>
            {
                var id = JsonConvert.DeserializeObject<DoormanKey>(body).Id;
                return Found(s.Keys.Find(k => k.Id == id), k =>
                {
                    s.Keys.Remove(k);
                    return Results.Text($"{k.Name} deleted");
                });
            }));

            app.MapGet("/v0/logs", c => Call(s, c, 0, "ListEventLogs", (u, _) => Json(s.Logs.Select(l => new V0.DoormanLog
            {
                Time = l.Time, EventType = l.EventType, EventTypeDescription = l.EventTypeDescription, PerformedBy = l.PerformedBy
            }))));
            app.MapGet("/v0/keys", c => Call(s, c, 0, "ListKeys", (u, _) => Json(s.Keys.Select(k => new V0.DoormanKey
            {
                Id = k.Id, Type = k.Type, Name = k.Name, Start = k.Start, Stop = k.End, AllowLogging = k.AllowLogging, RemoveUrl = "",
                Locks = k.ActiveLocks.Concat(k.InactiveLocks).OrderBy(l => l.Id).Select(l => new V0.DoormanKeyInDoormanLock
                {
                    IsActive = k.ActiveLocks.Contains(l),
                    ActivateUrl = $"{Url(c)}v0/keys/{k.Id}/locks/{l.Id}/activate",
                    DeactivateUrl = k.Type == KeyType.UnblockableKey ? null : $"{Url(c)}v0/keys/{k.Id}/locks/{l.Id}/deactivate"
                })
            }))));
            app.MapGet("/v0/journumbers", c => Call(s, c, 0, "GetJourNumbers", (u, _) => Json(s.JourNumbers.Select(j => new V0.JourNumber { Name = j.Name, Number = j.Number }))));
            app.MapGet("/v0/status", c => Call(s, c, 0, "GetLockStatus", (u, _) => Json(new V0.DoormanLockStatus { IsClosed = s.Doors[0].IsClosed, IsLocked = s.Doors[0].IsLocked })));
            app.MapPost("/v0/lock", c => Call(s, c, 0, "Lock", (u, _) => SetLocked(s, u, s.Doors[0].Id, true)));
            app.MapPost("/v0/unlock", c => Call(s, c, 0, "Unlock", (u, _) => SetLocked(s, u, s.Doors[0].Id, false)));
            app.MapPost("/v0/keys/{key:int}/locks/{id:int}/activate", (HttpContext c, int key, int id) => Call(s, c, 0, "ActivateKeys", (u, _) => Move(s, key, true, id)));
            app.MapPost("/v0/keys/{key:int}/locks/{id:int}/deactivate", (HttpContext c, int key, int id) => Call(s, c, 0, "BlockKeys", (u, _) => Move(s, key, false, id)));

            // The door's own sensor (no account): someone opens or closes the door.
            app.MapPut("/doors/{id:int}/closed/{closed:bool}", (int id, bool closed) =>
            {
                lock (s)
                    return Found(s.Doors.Find(d => d.Id == id), d => Results.Text($"{d.Name} {((d.IsClosed = closed) ? "closed" : "open")}"));
            });

            app.MapFallback(() => Error(404, "Not found", "There is no such address on this server."));
            return app;
        }

        /// <summary>
        /// Reads the body, then, with the state locked, answers with f for the caller named by the Basic
        /// header, or with an error.
        /// </summary>
        static async Task Call(State s, HttpContext c, int api, string function, Func<User, string, IResult> f)
        {
            var body = await new StreamReader(c.Request.Body, Encoding.UTF8).ReadToEndAsync();
            var header = c.Request.Headers.Authorization.ToString();
            var pair = header.StartsWith("Basic ") ? Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6))).Split(':', 2) : new[] { "", "" };
            IResult result;
            lock (s)
                result = Answer(s, pair[0], pair[1], api, function, f, body);
            await result.ExecuteAsync(c);
        }

        /// <summary>
        /// The secret must be the password for changing it and for the PasswordRequired Unlock, the
        /// security code for the other functions, either for "/" (function null). The caller's account
        /// must list the function.
        /// </summary>
        static IResult Answer(State s, string name, string secret, int api, string function, Func<User, string, IResult> f, string body)
        {
            var password = function == "Unlock" || function == "ChangePassword";
            var user = s.Users.Find(x => x.Name == name && (secret == x.Password && (function == null || password) || secret == x.SecurityCode && !password));
            if (user == null)
                return Error(401, "Sign-in failed", function == null || password ? "Wrong user name or password." : "Unknown security code: sign in again.");
            if (function != null && function != "ChangePassword" && (user.Api != api || !s.Functions(user).Any(x => x.Type == function)))
                return Error(403, "Access denied", $"The account '{user.Name}' may not use {function}.");
            return f(user, body);
        }

        static IResult SetLocked(State s, User user, int id, bool locked)
        {
            return Found(s.Doors.Find(d => d.Id == id), d =>
            {
                if (locked && !d.IsClosed)
                    return Error(409, "Locking impossible", $"{d.Name} is not closed.");
                d.IsLocked = locked;
                s.Log(d.Id, locked ? "Locked" : "Unlocked", locked ? "Locked from the app" : "Unlocked from the app", user.Name, DateTime.UtcNow);
                return Results.Text($"{d.Name} {(locked ? "locked" : "unlocked")}");
            });
        }

        static IResult Move(State s, int id, bool activate, int lockId)
        {
            return Found(s.Keys.Find(k => k.Id == id), k =>
            {
                if (!activate && k.Type == KeyType.UnblockableKey)
                    return Error(409, "Key cannot be blocked", $"{k.Name} cannot be blocked.");
                s.Move(k, activate, lockId);
                return Results.Text($"{k.Name} {(activate ? "activated" : "blocked")}");
            });
        }

        static IResult Update(State s, DoormanKey from, int id)
        {
            return Found(s.Keys.Find(k => k.Id == id), k =>
            {
                (k.Name, k.Code, k.Start, k.End, k.AllowLogging, k.AllowCodeInEntrance) = (from.Name, from.Code?.Value == null ? k.Code : from.Code, from.Start, from.End, from.AllowLogging, from.AllowCodeInEntrance);
                return Results.Text(id.ToString());
            });
        }

        static IResult Found<T>(T item, Func<T, IResult> f) where T : class
        {
            return item == null ? Error(404, "Not found", "No such lock or key.") : f(item);
        }

        static string Url(HttpContext c)
        {
            return $"{c.Request.Scheme}://{c.Request.Host}/";
        }

        static IResult Json(object value)
        {
            return Results.Content(JsonConvert.SerializeObject(value), "application/json");
        }

        static IResult Error(int status, string title, string details)
        {
            return Results.Content(JsonConvert.SerializeObject(new ErrorResponse(title, details)), "application/json", Encoding.UTF8, status);
        }
    }
}
