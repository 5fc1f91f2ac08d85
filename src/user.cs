/*
 * Shared state object: operation reaches it through Form1.User, adds accounts to accunts, and uses
 * lastusername to choose which entry to remove.
 */
using OpenQA.Selenium.Chrome;
using System.Collections.Generic;
using InstagramApiSharp.API;
using InstagramApiSharp.Classes;

namespace test
{
    public class user
    {
        public List<accunt> accunts = new List<accunt>();
        public List<string> usernames = new List<string>();
        public List<string> MediaPath = new List<string>();
        public string lastusername;
        public int varibal;
    }
}
