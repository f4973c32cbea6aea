// Stand-in for the SBA SDK's user access: reads the archive's users.txt ("name;MBF" per line;
// MBF is the client a self-booking user is bound to, 0 for none).
using System;
using System.Collections.Generic;
using System.IO;
using UAManagement.BBS;

namespace Uniarchiv.SDK.BBS
{
    public class SDKUser
    {
        private Dictionary<string, int> _users;

        public SDKUser(string accessKey)
        {
        }

        public void Open()
        {
            _users = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            var file = Path.Combine(UAInstanceServer.ArchivePath, "users.txt");
            if (!File.Exists(file))
                return;
            foreach (var line in File.ReadAllLines(file))
            {
                var parts = line.Split(';');
                if (parts.Length == 2 && int.TryParse(parts[1], out int mbf))
                    _users[parts[0].Trim()] = mbf;
            }
        }

        /// <summary>The user's entry, or null when there is none.</summary>
        public UserInfo GetByExternUser(string name)
        {
            return name != null && _users.TryGetValue(name, out int mbf) ? new UserInfo { MBF = mbf } : null;
        }

        public void Close()
        {
            _users = null;
        }
    }
}

namespace UAManagement.BBS
{
    public class UserInfo
    {
        public int MBF { get; set; }
    }
}
