/*
 * Pins the exact command line each dataSender request puts on the wire, grouped by feature, along
 * with the refusal path, the dropping of a replaced request's callbacks and the text escaping.
 * Requests go through host.call, which waits for the callback and for dataSender's queue to empty,
 * so the rows run strictly one after another. Each line has the form tag|values|session. The
 * values are the call's arguments joined by semicolons, sometimes reordered or turned into numbers
 * or words.
 */
using System;
using System.Threading;
using dataCenter;
using Xunit;

/// <summary>
/// Each request goes through the shared dataSender to the stand-in game server, which echoes a
/// signed-in command, so the success text is the line the server received.
/// </summary>
public class dataSenderTests
{
    /// <summary>
    /// Every test uses host's single dataSender, whose session carries over from one test to the
    /// next.
    /// </summary>
    static readonly dataSender s = host.sender;

    static void assertServerReceives(params (Action<Action<string>, Action<string>> request, string line)[] rows)
    {
        string session = host.signIn();
        foreach ((Action<Action<string>, Action<string>> request, string line) in rows)
        {
            Assert.Equal((true, line + "|" + session), host.call(request));
        }
    }

    [Fact]
    public void refusedRequestsReachOnError()
    {
        Assert.Equal((false, "$3$"), host.call((ok, err) => s.login("7", "nick", "", "1.0", "g", "Nick", ok, err, true)));
        Assert.Equal((false, "$3$"), host.call((ok, err) => s.getUserData("7", ok, err, false)));
    }

    [Fact]
    public void playerAndEconomy()
    {
        // Worked examples from these rows: changeInfo sends paramsFlags.displayName as 3,
        // userAddLike turns true and false into +1 and -1, getOnlinePlayersCount sends "0;" with
        // no argument, and setPlayerItems passes "a;b" without escaping, so the server sees three
        // semicolon-separated values.
        assertServerReceives(
            ((ok, err) => s.getUserData("7", ok, err, false), "8xl4i|7"),
            ((ok, err) => s.setUserData(-5, 3, ok, err, false), "788sw|-5;3"),
            ((ok, err) => s.changeInfo(dataSender.paramsFlags.displayName, "Bob", ok, err, false), "x12yg|3;Bob"),
            ((ok, err) => s.changeLogin("nick2", "pw2", "word", ok, err, false), "fgret|nick2;pw2;word"),
            ((ok, err) => s.getUserIdByName("Nick", ok, err, false), "jjaw2|Nick"),
            ((ok, err) => s.win(4, 2, ok, err, false), "imwin|4;2"),
            ((ok, err) => s.userAddLike("8", true, ok, err, false), "ghtaa|8;+1"),
            ((ok, err) => s.userAddLike("8", false, ok, err, false), "ghtaa|8;-1"),
            ((ok, err) => s.getTopPlayers(10, ok, err, false), "57n1t|10"),
            ((ok, err) => s.getOnlinePlayersCount(ok, err, false), "gtonl|0;"),
            ((ok, err) => s.getPlayerItems("7", ok, err, false), "xcvsa|7"),
            ((ok, err) => s.setPlayerItems("7", "a;b", ok, err, false), "xcvss|7;a;b"));
    }

    [Fact]
    public void picturesAndGallery()
    {
        // uploadPic sends its first argument last, after theme, data, date and the flag; getPic
        // and getGalleryPic send their bool as 1 or 0.
        assertServerReceives(
            ((ok, err) => s.uploadPic("BYTES", "theme", "data", "date", "0", ok, err, false), "c059o|theme;data;date;0;BYTES"),
            ((ok, err) => s.getPicsCount("7", ok, err, false), "05c9o|7"),
            ((ok, err) => s.getPic("7", 1, "p1", true, ok, err, false), "99x4y|7;1;p1;1"),
            ((ok, err) => s.getPic("7", 1, "p1", false, ok, err, false), "99x4y|7;1;p1;0"),
            ((ok, err) => s.likePic("8", "p1", ok, err, false), "x99ym|8;p1"),
            ((ok, err) => s.deletePic("p1", ok, err, false), "g19ag|p1"),
            ((ok, err) => s.publicatePic("p1", ok, err, false), "n39ga|p1"),
            ((ok, err) => s.depublicatePic("p1", ok, err, false), "l2uyt|p1"),
            ((ok, err) => s.getGalleryPic(2, "likes", false, ok, err, false), "iuq14|2;likes;0"));
    }

    [Fact]
    public void clans()
    {
        // getClanPlayers, unlike getPic, writes its bool as the words true and false.
        assertServerReceives(
            ((ok, err) => s.checkIfClanExists("c", ok, err, false), "ygq12|c"),
            ((ok, err) => s.createClan("c", "key", ok, err, false), "ywe22|c;key"),
            ((ok, err) => s.joinClan("c", "key", ok, err, false), "vve28|c;key"),
            ((ok, err) => s.quitClan("c", ok, err, false), "pow94|c"),
            ((ok, err) => s.forceQuitClan("8", "c", ok, err, false), "iipot|8;c"),
            ((ok, err) => s.getClanCreator("c", ok, err, false), "bbnre|c"),
            ((ok, err) => s.getClanRating("c", ok, err, false), "jjhgq|c"),
            ((ok, err) => s.getClanPlayers("c", true, ok, err, false), "ghfdp|c;true"),
            ((ok, err) => s.getClanPlayers("c", false, ok, err, false), "ghfdp|c;false"),
            ((ok, err) => s.getTopClans(5, ok, err, false), "gggdd|5"));
    }

    [Fact]
    public void friendsAndFollowers()
    {
        // Each of these sends only the ids and paging numbers it is given, in call order; for
        // example, getFollowers("7", 0, 9) becomes 7;0;9.
        assertServerReceives(
            ((ok, err) => s.friendRequest("8", ok, err, false), "cxcqm|8"),
            ((ok, err) => s.friendRequestAccept("8", ok, err, false), "vbbew|8"),
            ((ok, err) => s.deleteFriend("8", ok, err, false), "tttrz|8"),
            ((ok, err) => s.deleteFriend2("8", ok, err, false), "hytrr|8"),
            ((ok, err) => s.getFriends("7", ok, err, false), "hhgap|7"),
            ((ok, err) => s.checkIfFriend("8", "7", ok, err, false), "jjhqr|8;7"),
            ((ok, err) => s.getFollowers("7", 0, 9, ok, err, false), "nnbgt|7;0;9"),
            ((ok, err) => s.getFollowing("7", 0, 9, ok, err, false), "nnbpl|7;0;9"),
            ((ok, err) => s.follow("8", ok, err, false), "nnbda|8"),
            ((ok, err) => s.dontFollow("8", ok, err, false), "nnbzq|8"),
            ((ok, err) => s.acceptFollower("8", ok, err, false), "hytrw|8"),
            ((ok, err) => s.getPlayerFollowersFollowingCounts("8", ok, err, false), "dsweq|8"),
            ((ok, err) => s.banFollower("8", ok, err, false), "bbvfr|8"),
            ((ok, err) => s.unbanFollower("8", ok, err, false), "ooile|8"),
            ((ok, err) => s.getBannedFollowers("7", 0, 9, ok, err, false), "ytrcx|7;0;9"));
    }

    [Fact]
    public void blackList()
    {
        // getBlackList takes no argument, so its values part is empty and the echoed line reads
        // "ffrew||" followed by the session.
        assertServerReceives(
            ((ok, err) => s.getBlackList(ok, err, false), "ffrew|"),
            ((ok, err) => s.addToBlackList("8", ok, err, false), "fvdqw|8"),
            ((ok, err) => s.removeFromBlackList("8", ok, err, false), "hhtec|8"));
    }

    [Fact]
    public void administration()
    {
        // admSetUserData sends its three arguments in reverse: ("8", "5", "9") becomes 9;5;8.
        assertServerReceives(
            ((ok, err) => s.admDeletePic("8", "p1", ok, err, false), "bbgtq|8;p1"),
            ((ok, err) => s.admBanUser("8", "2", ok, err, false), "jjkre|8;2"),
            ((ok, err) => s.admSetUserData("8", "5", "9", ok, err, false), "hhgzq|9;5;8"),
            ((ok, err) => s.admSetPicData("8", "p1", ok, err, false), "jjjhq|8;p1"),
            ((ok, err) => s.admRecalcGalleryPics(ok, err, false), "popte|"),
            ((ok, err) => s.admRecalcUserLikes("8", ok, err, false), "lacos|8"),
            ((ok, err) => s.admChangeGameStyle("dark", ok, err, false), "eechs|dark"),
            ((ok, err) => s.admSetRegId("8", "r1", ok, err, false), "ddewq|8;r1"),
            ((ok, err) => s.admGetRegId("8", ok, err, false), "ddeww|8"));
    }

    [Fact]
    public void aReplacingRequestDropsTheFirstRequestsCallbacks()
    {
        // Signing in first keeps both requests from being refused for a missing session, so a
        // callback from either one would be counted.
        host.signIn();
        int first = 0, second = 0;
        s.getTopClans(1, (text) => first++, (text) => first++, false);
        // The second request is queued right behind the first. Only its wrapped callbacks complete
        // host.call, and they also count into second.
        host.call((ok, err) => s.getTopClans(2, (text) => { second++; ok(text); }, (text) => { second++; err(text); }, true));
        // The first request's worker can't be aborted here and still finishes its tries.
        Thread.Sleep(2000);
        // (0, 1) means the first request's callbacks never ran and the second's ran exactly once.
        Assert.Equal((0, 1), (first, second));
    }

    [Fact]
    public void codingEscapesSeparatorsAndEncodingBringsTheTextBack()
    {
        // Each separator maps to a numbered $(n) token: | to 1, comma to 2, ; to 3, : to 4, ^ to 5
        // and . to 6.
        string coded = s.coding("a|b,c;d:e^f.g");
        Assert.Equal("a$(1)b$(2)c$(3)d$(4)e$(5)f$(6)g", coded);
        // encoding turns the tokens back, so the round trip gives the input unchanged.
        Assert.Equal("a|b,c;d:e^f.g", s.encoding(coded));
    }
}
