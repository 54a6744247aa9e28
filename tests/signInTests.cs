/*
 * Checks that a successful login passes on the server's answer without its password field, and
 * that the session id it returns is sent with the next command.
 */
using Xunit;

public class signInTests
{
    [Fact]
    public void loginHandsOnTheAnswerLessItsFourthFieldAndLaterCommandsCarryTheSession()
    {
        (bool ok, string reply) = host.call((onSuccess, onError) => host.sender.login("7", "nick", "pw", "1.0", "g", "Nick", onSuccess, onError, true));
        Assert.True(ok);
        Assert.Matches("^[0-9]+;7;nick;1\\.0;g;Nick$", reply);
        string session = reply.Split(';')[0];

        Assert.Equal((true, "8xl4i|7|" + session), host.call((onSuccess, onError) => host.sender.getUserData("7", onSuccess, onError, false)));
    }
}
