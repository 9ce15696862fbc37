// Stand-in: replacement for the DVR Hub web service, the Xbox Live screenshot metadata service and sign-in (see ../../README.md).
//
// Start: dotnet run --project stubs/DvrHubServer -- --urls http://127.0.0.1:5080 [--SignIn <gamertag>]
// Answers come from data/*.json; "{host}" in the data becomes this server's address, "{today}" today's date, and
// media/* serves data/media.
//   MainLiveServer/status.php?gamertag=G                 the profile of G; an unknown G gets one whose Gamertag is ""
//   MainLiveServer/getGameDVR.php, getScreenshots.php    ?xuid=X or ?gamertag=G, &token=T: one page of X's items; the
//                                                        first item's state is the next page's token, "" on the last page
//   MainLiveServer/getGameDVRByID.php, getScreenshotByID.php?type=TITLEID   all items of a title, state ""
//   MainLiveServer/getSingleGameDVR.php?scid=S&clipid=C  the clip's URL as plain text
//   MainLiveServer/getFriendList.php?gamertag=G          G's friends
//   MainLiveServer/GetGameDetailData.php?gid=PRODUCTID   a title's detail
//   MainLiveServer/getPromotionGameList.php?reg=en-US    the deals whose Country is the region's country (US)
//   MainLiveServer/getBulletinBoard.php                  the bulletin board
//   A gamertag listed in private.json keeps its clips, screenshots and friends private: those answer "permission denied".
//   Gameinfo/Popular, Gameinfo/Release, Gameinfo/GamePass   the Show Room lists
//   users/xuid(X)/screenshots?maxItems=N&continuationToken=T   needs "Authorization: XBL3.0 x={uhs};{token}" with an
//       issued XSTS token, else 401; answers { "screenshots": [...], "pagingInfo": { "continuationToken": T or null } }
// Sign-in:
//   oauth20_authorize.srf[?login_hint=G]  302 to oauth20_desktop.srf?code=C signing in G (default: --SignIn G, else the
//                                         first profile); a G that no profile has gets oauth20_desktop.srf?error=access_denied
//   oauth20_desktop.srf                   a plain page
//   POST oauth20_token.srf, form fields:
//     grant_type=authorization_code&code=C       -> { "access_token": A, "refresh_token": R, "expires_in": 3600 }
//     grant_type=refresh_token&refresh_token=R   -> the same; R is used up, so a used or unknown R gets 400 { "error": "invalid_grant" }
//     grant_type=xsts&access_token=A             -> { "token": X, "uhs": U, "xuid": ..., "gamertag": ... }; an expired or unknown A gets 400
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

DvrHubServer.Server.Build(args).Run();

namespace DvrHubServer
{
    public static class Server
    {
        private const int PAGE_SIZE = 3;
        private static readonly String _DataFolder = Path.Combine(AppContext.BaseDirectory, "data");
        private static readonly ConcurrentDictionary<String, String> _Codes = new ConcurrentDictionary<String, String>();
        private static readonly ConcurrentDictionary<String, String> _RefreshTokens = new ConcurrentDictionary<String, String>();
        private static readonly ConcurrentDictionary<String, (String Gamertag, DateTime Expiry)> _AccessTokens = new ConcurrentDictionary<String, (String, DateTime)>();
        private static readonly ConcurrentDictionary<String, String> _XstsTokens = new ConcurrentDictionary<String, String>();

        public static WebApplication Start(String inUrl, params String[] inArgs)
        {
            WebApplication app = Build(inArgs.Concat(new[] { "--urls", inUrl }).ToArray());
            app.Start();
            return app;
        }

        internal static WebApplication Build(String[] inArgs)
        {
            WebApplicationBuilder builder = WebApplication.CreateBuilder(new WebApplicationOptions
            {
                Args = inArgs,
                ApplicationName = typeof(Server).Assembly.GetName().Name,
                ContentRootPath = AppContext.BaseDirectory
            });
            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
            WebApplication app = builder.Build();
            String signIn = app.Configuration["SignIn"];

            app.UseStaticFiles(new StaticFileOptions { FileProvider = new PhysicalFileProvider(Path.Combine(_DataFolder, "media")), RequestPath = "/media" });
            app.MapGet("/MainLiveServer/status.php", (HttpContext c) => Results.Json(FindProfile(c, Query(c, "gamertag")) ?? new JsonObject { ["id"] = "", ["Gamertag"] = "" }));
            app.MapGet("/MainLiveServer/getGameDVR.php", (HttpContext c) => UserPage(c, "gameclips.json"));
            app.MapGet("/MainLiveServer/getScreenshots.php", (HttpContext c) => UserPage(c, "screenshots.json"));
            app.MapGet("/MainLiveServer/getGameDVRByID.php", (HttpContext c) => TitleList(c, "gameclips.json"));
            app.MapGet("/MainLiveServer/getScreenshotByID.php", (HttpContext c) => TitleList(c, "screenshots.json"));
            app.MapGet("/MainLiveServer/getSingleGameDVR.php", (HttpContext c) =>
            {
                JsonNode clip = Items(c, "gameclips.json", "gameClipId", Query(c, "clipid")).FirstOrDefault(i => (String)i["scid"] == Query(c, "scid"));
                return (clip == null) ? Results.NotFound() : Results.Text((String)clip["gameClipUris"][0]["uri"]);
            });
            app.MapGet("/MainLiveServer/getFriendList.php", (HttpContext c) => IsPrivate(c, FindProfile(c, Query(c, "gamertag")))
                ? Results.Text("permission denied")
                : Results.Json(Load(c, "friends.json").AsObject().FirstOrDefault(f => Same(f.Key, Query(c, "gamertag"))).Value ?? new JsonArray()));
            app.MapGet("/MainLiveServer/GetGameDetailData.php", (HttpContext c) =>
            {
                JsonNode detail = Load(c, "details.json")[Query(c, "gid")];
                return (detail == null) ? Results.NotFound() : Results.Json(detail);
            });
            app.MapGet("/MainLiveServer/getPromotionGameList.php", (HttpContext c) =>
                Results.Json(Items(c, "discounts.json", "Country", Query(c, "reg").Substring(Query(c, "reg").IndexOf('-') + 1))));
            app.MapGet("/MainLiveServer/getBulletinBoard.php", (HttpContext c) => Results.Json(Load(c, "bulletin.json")));
            app.MapGet("/Gameinfo/{list}", (HttpContext c, String list) =>
            {
                JsonNode games = Load(c, "showroom.json")[list];
                return (games == null) ? Results.NotFound() : Results.Json(games);
            });
            app.MapGet("/users/xuid({xuid})/screenshots", (HttpContext c, String xuid) =>
            {
                String authorization = c.Request.Headers.Authorization.ToString();
                if (!authorization.StartsWith("XBL3.0 x=") || !_XstsTokens.ContainsKey(authorization.Substring(authorization.IndexOf(';') + 1)))
                {
                    return Results.Unauthorized();
                }
                int size = (Int32.TryParse(Query(c, "maxItems"), out int maxItems) && maxItems > 0) ? maxItems : PAGE_SIZE;
                List<JsonNode> page = Page(Items(c, "screenshots.json", "xuid", xuid), Query(c, "continuationToken"), size, out String next);
                return Results.Json(new { screenshots = page, pagingInfo = new { continuationToken = (next == "") ? null : next } });
            });

            app.MapGet("/oauth20_authorize.srf", (HttpContext c) =>
            {
                // Client id, redirect URI and the other query fields are ignored, and the code is
                // issued at once, whereas Microsoft's endpoint checks them and first shows its
                // sign-in page.
                String gamertag = (Query(c, "login_hint") != "") ? Query(c, "login_hint") : signIn ?? (String)Load(c, "profiles.json")[0]["Gamertag"];
                JsonNode profile = FindProfile(c, gamertag);
                if (profile == null)
                {
                    return Results.Redirect(Host(c) + "/oauth20_desktop.srf?error=access_denied");
                }
                String code = Guid.NewGuid().ToString("N");
                _Codes[code] = (String)profile["Gamertag"];
                return Results.Redirect(Host(c) + "/oauth20_desktop.srf?code=" + code);
            });
            app.MapGet("/oauth20_desktop.srf", () => Results.Content("<html><body>DVR Hub sign-in</body></html>", "text/html"));
            app.MapPost("/oauth20_token.srf", async (HttpContext c) =>
            {
                IFormCollection form = await c.Request.ReadFormAsync();
                String grant = form["grant_type"].ToString();
                String gamertag = null;
                if ((grant == "authorization_code" && _Codes.TryRemove(form["code"].ToString(), out gamertag))
                    || (grant == "refresh_token" && _RefreshTokens.TryRemove(form["refresh_token"].ToString(), out gamertag)))
                {
                    String access = Guid.NewGuid().ToString("N");
                    String refresh = Guid.NewGuid().ToString("N");
                    _AccessTokens[access] = (gamertag, DateTime.UtcNow.AddSeconds(3600));
                    _RefreshTokens[refresh] = gamertag;
                    return Results.Json(new { access_token = access, refresh_token = refresh, expires_in = 3600 });
                }
                // Microsoft's token endpoint has no xsts grant, since Xbox Live issues XSTS tokens
                // from its own service.
                if (grant == "xsts" && _AccessTokens.TryGetValue(form["access_token"].ToString(), out var user) && user.Expiry > DateTime.UtcNow)
                {
                    JsonNode profile = FindProfile(c, user.Gamertag);
                    String xuid = (String)profile["id"];
                    String token = Guid.NewGuid().ToString("N");
                    _XstsTokens[token] = xuid;
                    String uhs = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(xuid)), 0, 8);
                    return Results.Json(new { token = token, uhs = uhs, xuid = xuid, gamertag = (String)profile["Gamertag"] });
                }
                return Results.Json(new { error = "invalid_grant" }, statusCode: 400);
            });
            return app;
        }

        private static IResult UserPage(HttpContext inContext, String inFile)
        {
            JsonNode profile = (Query(inContext, "gamertag") != "") ? FindProfile(inContext, Query(inContext, "gamertag")) : Items(inContext, "profiles.json", "id", Query(inContext, "xuid")).FirstOrDefault();
            if (IsPrivate(inContext, profile))
            {
                return Results.Text("permission denied");
            }
            List<JsonNode> page = Page(Items(inContext, inFile, "xuid", (String)profile?["id"] ?? ""), Query(inContext, "token"), PAGE_SIZE, out String next);
            if (page.Count > 0)
            {
                page[0]["state"] = next;
            }
            return Results.Json(page);
        }

        private static IResult TitleList(HttpContext inContext, String inFile)
        {
            List<JsonNode> items = Items(inContext, inFile, "titleId", Query(inContext, "type"));
            if (items.Count > 0)
            {
                items[0]["state"] = "";
            }
            return Results.Json(items);
        }

        private static List<JsonNode> Page(List<JsonNode> inItems, String inToken, int inSize, out String outNext)
        {
            int start = (inToken == "") ? 0 : (Int32.TryParse(inToken, out int offset) ? offset : inItems.Count);
            outNext = (start + inSize < inItems.Count) ? (start + inSize).ToString() : "";
            return inItems.Skip(start).Take(inSize).ToList();
        }

        private static List<JsonNode> Items(HttpContext inContext, String inFile, String inField, String inValue)
        {
            return Load(inContext, inFile).AsArray().Where(i => Same((String)i[inField], inValue)).ToList();
        }

        private static JsonNode FindProfile(HttpContext inContext, String inGamertag)
        {
            return Items(inContext, "profiles.json", "Gamertag", inGamertag).FirstOrDefault();
        }

        private static bool IsPrivate(HttpContext inContext, JsonNode inProfile)
        {
            return (inProfile != null) && Load(inContext, "private.json").AsArray().Any(g => Same((String)g, (String)inProfile["Gamertag"]));
        }

        private static JsonNode Load(HttpContext inContext, String inFile)
        {
            return JsonNode.Parse(File.ReadAllText(Path.Combine(_DataFolder, inFile)).Replace("{host}", Host(inContext)).Replace("{today}", DateTime.Today.ToString("yyyy-MM-dd")));
        }

        private static String Host(HttpContext inContext) => inContext.Request.Scheme + "://" + inContext.Request.Host;

        private static String Query(HttpContext inContext, String inName) => inContext.Request.Query[inName].ToString();

        private static bool Same(String inA, String inB) => String.Equals(inA, inB, StringComparison.OrdinalIgnoreCase);
    }
}
