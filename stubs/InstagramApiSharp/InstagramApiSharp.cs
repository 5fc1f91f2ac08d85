// Stand-in for the InstagramApiSharp package and the Instagram service behind it: the accounts are
// the lines "username password" of users.txt, and follows go to follows.txt, both in the folder
// named by INSTAGRAM_STUB_DIR (the current folder when it is unset).
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using InstagramApiSharp.Classes;
using InstagramApiSharp.Classes.Models;
using InstagramApiSharp.Logger;

namespace InstagramApiSharp.Classes
{
    public class UserSessionData
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    public interface IResult<out T>
    {
        bool Succeeded { get; }
        T Value { get; }
    }

    public class Result<T> : IResult<T>
    {
        public Result(bool succeeded, T value)
        {
            Succeeded = succeeded;
            Value = value;
        }

        public bool Succeeded { get; }
        public T Value { get; }
    }

    public enum InstaLoginResult
    {
        Success,
        BadPassword
    }
}

namespace InstagramApiSharp.Classes.Models
{
    public class InstaUser
    {
        /// <summary>
        /// Here Pk is the one-based line number in users.txt, not an Instagram account id.
        /// </summary>
        public long Pk { get; set; }
    }

    public class InstaFriendshipFullStatus
    {
    }
}

namespace InstagramApiSharp.Logger
{
    public enum LogLevel
    {
        Exceptions
    }

    public class DebugLogger
    {
        /// <summary>
        /// The level argument is ignored here.
        /// </summary>
        public DebugLogger(LogLevel level)
        {
        }
    }
}

namespace InstagramApiSharp.API
{
    public interface IUserProcessor
    {
        Task<IResult<InstaUser>> GetUserAsync(string username);
        Task<IResult<InstaFriendshipFullStatus>> FollowUserAsync(long userId);
    }

    public interface IInstaApi
    {
        IUserProcessor UserProcessor { get; }
        Task<IResult<InstaLoginResult>> LoginAsync(bool isNewLogin = true);
    }

    class InstaApi : IInstaApi, IUserProcessor
    {
        readonly UserSessionData session;
        bool loggedIn;

        public InstaApi(UserSessionData session)
        {
            this.session = session;
        }

        public IUserProcessor UserProcessor => this;

        static string Dir => Environment.GetEnvironmentVariable("INSTAGRAM_STUB_DIR") ?? ".";

        static string[] Users() => File.ReadAllLines(Path.Combine(Dir, "users.txt"));

        public Task<IResult<InstaLoginResult>> LoginAsync(bool isNewLogin = true)
        {
            loggedIn = Users().Contains(session.UserName + " " + session.Password);
            return Task.FromResult<IResult<InstaLoginResult>>(new Result<InstaLoginResult>(
                loggedIn, loggedIn ? InstaLoginResult.Success : InstaLoginResult.BadPassword));
        }

        public Task<IResult<InstaUser>> GetUserAsync(string username)
        {
            int index = Array.FindIndex(Users(), line => line.Split(' ')[0] == username);
            return Task.FromResult<IResult<InstaUser>>(
                new Result<InstaUser>(index >= 0, index >= 0 ? new InstaUser { Pk = index + 1 } : null));
        }

        public Task<IResult<InstaFriendshipFullStatus>> FollowUserAsync(long userId)
        {
            string[] users = Users();
            bool followed = loggedIn && userId >= 1 && userId <= users.Length;
            if (followed)
            {
                File.AppendAllText(Path.Combine(Dir, "follows.txt"),
                    session.UserName + " " + users[userId - 1].Split(' ')[0] + Environment.NewLine);
            }
            return Task.FromResult<IResult<InstaFriendshipFullStatus>>(
                new Result<InstaFriendshipFullStatus>(followed, followed ? new InstaFriendshipFullStatus() : null));
        }
    }

    namespace Builder
    {
        public class InstaApiBuilder
        {
            UserSessionData user;

            public static InstaApiBuilder CreateBuilder() => new InstaApiBuilder();

            public InstaApiBuilder SetUser(UserSessionData user)
            {
                this.user = user;
                return this;
            }

            /// <summary>
            /// The logger is dropped and the builder returned unchanged, whereas the real builder
            /// attaches the logger to the API it builds.
            /// </summary>
            public InstaApiBuilder UseLogger(DebugLogger logger) => this;

            public IInstaApi Build() => new InstaApi(user);
        }
    }
}
