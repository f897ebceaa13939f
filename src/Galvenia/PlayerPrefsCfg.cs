/*
 * Holds one per-role integer setting and mirrors every change into PlayerPrefs under a key built
 * from the role id.
 */
using UnityEngine;

namespace Galvenia
{
    public class PlayerPrefsCfg
    {
        private ulong roleid;

        public PlayerPrefsCfg( ulong roleId)
        {
            this.roleid = roleId ;
        }

        protected int _kingdomSerchLevel = 1;
        public int kingdomSerchLevel
        {
            get
            {
                return _kingdomSerchLevel;
            }
            set
            {
                _kingdomSerchLevel = value;
                // The key is the role id followed by "debuglevel", so role 42 writes
                // "42debuglevel".
                PlayerPrefs.SetInt(roleid + "debuglevel", value);
            }
        }

        /// <summary>
        /// Keeps the default of 1 when nothing has been saved for this role.
        /// </summary>
        public void ReadPrefs()
        {
            if(PlayerPrefs.HasKey(roleid + "debuglevel"))
            {
                _kingdomSerchLevel = PlayerPrefs.GetInt(roleid + "debuglevel");
            }
        }
    }
}
