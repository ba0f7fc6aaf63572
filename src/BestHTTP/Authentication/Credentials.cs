/*
 * Holds a user name, password and authentication type, set only by the constructors; the
 * two-argument constructor chains to the three-argument one with the type Unknown.
 */
using System;

namespace BestHTTP.Authentication
{
    public sealed class Credentials
    {
        public AuthenticationTypes Type { get; private set; }
        public string UserName { get; private set; }
        public string Password { get; private set; }

        public Credentials( string userName, string password )
            :this(AuthenticationTypes.Unknown, userName, password)
        {}

        public Credentials( AuthenticationTypes type, string userName, string password )
        {
            this.Type = type;
            this.UserName = userName;
            this.Password = password;
        }
    }
}
