/*
 * Logs Instagram accounts in and makes them follow users, working on the shared account list in
 * Form1.User. checkuser adds an account and builds its API session, and follow later finds that
 * account by username and uses its session, so checkuser must succeed for an account before follow
 * can act for it. Both return integer codes instead of throwing.
 */
using InstagramApiSharp.API;
using InstagramApiSharp.API.Builder;
using InstagramApiSharp.Classes;
using InstagramApiSharp.Classes.Models;
using InstagramApiSharp.Logger;
using LogLevel = InstagramApiSharp.Logger.LogLevel;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace test
{
    class operation
    {
        /// <summary>
        /// Returns 1 when login succeeds, 0 when it fails and 2 when an exception is thrown. On 0
        /// or 2 it removes the first account whose username equals user.lastusername, if one
        /// exists.
        /// </summary>
        public static async Task<int> checkuser(string username, string password)
        {
            user user = Form1.User;
            accunt accunt = new accunt();
            accunt.password = password;
            accunt.username = username;
            user.accunts.Add(accunt);
            // FirstOrDefault returns the earliest match, so if the username was already in the
            // list, the older entry gets the new session and the just-added one is left untouched.
            accunt accunt2 = user.accunts.FirstOrDefault((accunt a) => a.username == username);
            try
            {
                accunt2.userInfo = new UserSessionData();
                accunt2.userInfo.UserName = accunt2.username;
                accunt2.userInfo.Password = accunt2.password;
                accunt2.api = InstaApiBuilder.CreateBuilder().SetUser(accunt2.userInfo).UseLogger(new DebugLogger(LogLevel.Exceptions))
                    .Build();
                IResult<InstaLoginResult> ar = await accunt2.api.LoginAsync(true);
                if (ar.Succeeded)
                {
                    return 1;
                }
                accunt2 = user.accunts.FirstOrDefault((accunt a) => a.username == user.lastusername);
                if (accunt2 != null)
                {
                    user.accunts.Remove(accunt2);
                }
                return 0;
            }
            catch
            {
                try
                {
                    // When no driver has been set on this account, the call throws and the empty
                    // catch absorbs it.
                    accunt2.sendPostDriver.Quit();
                }
                catch
                {
                }
                accunt2 = user.accunts.FirstOrDefault((accunt a) => a.username == user.lastusername);
                if (accunt2 != null)
                {
                    user.accunts.Remove(accunt2);
                }
                return 2;
            }
        }

        /// <summary>
        /// Returns 1 only when the follow request succeeds; a missing account or any exception
        /// during lookup or follow gives 0.
        /// </summary>
        public static async Task<int> follow(string usern, string myUserName)
        {
            int result = 0;
            try
            {
                user user = Form1.User;
                accunt selaccunt = user.accunts.FirstOrDefault((accunt a) => a.username == myUserName);
                IResult<InstaUser> ar = await selaccunt.api.UserProcessor.GetUserAsync(usern);
                IResult<InstaFriendshipFullStatus> ar2 = await selaccunt.api.UserProcessor.FollowUserAsync(ar.Value.Pk);
                if (ar2.Succeeded)
                {
                    result = 1;
                }
                else
                {
                    result = 0;
                }
            }
            catch
            {
                result = 0;
            }
            return result;
        }
    }
}
