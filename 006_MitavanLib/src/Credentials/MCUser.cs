/*
 * Represents a user of the library. The constructor falls back to MCSettings.mcIdLast when no id
 * is given, then loads the saved profile. UpdateProfileInfo merges a server profile map into
 * profileInfo and copies it into the in-memory MCSettings document.
 */
using System;
using System.Collections.Generic;
using System.Security;

namespace Mitavan.Lib.Credentials
{
    public class MCUser
    {
        public String mcId;
        public String encipheredPassword;

        public String mcPassword;

        public MCProfileInfo profileInfo;

        public MCUser(String mcId = null, String encipheredPassword = null)
        {
            if (!String.IsNullOrEmpty(mcId))
            {
                this.mcId = mcId;
            }
            else
            {
                this.mcId = MCSettings.mcIdLast;
            }
            this.encipheredPassword = encipheredPassword;

            profileInfo = new MCProfileInfo();
            profileInfo.LoadInfo();
        }

        public Boolean UpdateProfileInfo(Dictionary<string, string> profileMap)
        {
            if (profileInfo != null)
            {
                profileInfo.Update(profileMap);
                profileInfo.SaveInfo(mcId);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads the stored mcPassword text, which is empty after ResetMCEncipheredPassword or on a
        /// fresh license.
        /// </summary>
        public void LoadEncipheredPassword()
        {
            encipheredPassword = MCSettings.mcPassword;
        }

        /// <summary>
        /// Clears only this object; the values in MCSettings stay as they are.
        /// </summary>
        public void Clear()
        {
            mcId = null;
            encipheredPassword = null;
            if (profileInfo != null)
            {
                profileInfo.Clear();
            }
        }

    }  // MCUser




}
