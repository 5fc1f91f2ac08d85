/*
 * Tests sign-in and follow against the file-backed stub. Each case gets its own temporary folder,
 * points INSTAGRAM_STUB_DIR at it and writes two accounts there. The static Form1.User is also
 * reset, since sign-in state lives on it. Dispose deletes the folder with everything the case
 * wrote.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using test;
using Xunit;

public class OperationTests : IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    public OperationTests()
    {
        Directory.CreateDirectory(dir);
        // The variable is process-wide, so cases that change it cannot run side by side.
        Environment.SetEnvironmentVariable("INSTAGRAM_STUB_DIR", dir);
        File.WriteAllText(Path.Combine(dir, "users.txt"), "alice a1\nbob b2\n");
        Form1.User = new user();
    }

    public void Dispose() => Directory.Delete(dir, true);

    [Fact]
    public async Task CheckuserSignsInWithTheRightPassword()
    {
        Assert.Equal(1, await operation.checkuser("alice", "a1"));
        Assert.NotNull(Form1.User.accunts.Single(a => a.username == "alice").api);
    }

    [Fact]
    public async Task CheckuserFailsOnAWrongPasswordAndTakesTheEntryOut()
    {
        Form1.User.lastusername = "alice";
        Assert.Equal(0, await operation.checkuser("alice", "wrong"));
        Assert.Empty(Form1.User.accunts);
    }

    [Fact]
    public async Task CheckuserAnswersErrorWithoutUsersFile()
    {
        File.Delete(Path.Combine(dir, "users.txt"));
        Form1.User.lastusername = "alice";
        // Without users.txt the stub's read throws, and checkuser answers 2 and leaves no account
        // entry.
        Assert.Equal(2, await operation.checkuser("alice", "a1"));
        Assert.Empty(Form1.User.accunts);
    }

    [Fact]
    public async Task FollowRecordsAKnownUserOnly()
    {
        await operation.checkuser("alice", "a1");
        Assert.Equal(1, await operation.follow("bob", "alice"));
        // nobody is not a line in users.txt, so no user is found and nothing is written; only the
        // bob follow reaches follows.txt.
        Assert.Equal(0, await operation.follow("nobody", "alice"));
        Assert.Equal(new[] { "alice bob" }, File.ReadAllLines(Path.Combine(dir, "follows.txt")));
    }
}
