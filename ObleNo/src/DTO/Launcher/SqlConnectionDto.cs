/*
 * Describes saved SQL Server connection favourites as plain objects: a list of favourites, each
 * pairing a server, a database and a description, with the server holding its authentication
 * settings. The plain password is kept out of XML serialization and is written and read only
 * through an encrypted form.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Cryptor;

namespace ObleNo.DTO.Launcher
{
    public class SqlConnectionDto
    {
        public List<ConnectionFavourite> Favourites { get; set; }
    }

    public class ConnectionFavourite
    {
        public SqlServer SqlServer { get; set; }
        public Database Database { get; set; }
        public string Description { get; set; }
    }

    public class Database
    {
        public string DatabaseName { get; set; }
        public bool Accessible { get; set; }
    }

    public class SqlServer
    {
        public string ServerName { get; set; }

        public string ServerVersion { get; set; }

        public int SqlServerNumber { get; set; }

        public string Instance { get; set; }

        public bool IsLocal { get; set; }

        public string Server { get; set; }

        public SqlServerAuthentication Authentication { get; set; }

        public int SqlExecutionTimeout { get; set; }
    }

    public class SqlServerAuthentication
    {
        public bool IntegratedSecurity { get; set; }

        public string Username { get; set; }

        [XmlIgnore]
        public string Password { get; set; }

        /// <summary>
        /// Reading encrypts the current Password and assigning decrypts into Password, so only the
        /// encrypted text reaches the XML while the rest of the code works with the plain value.
        /// </summary>
        public string EncryptedPassword
        {
            get
            {
                return Cryptor.Cryptor.Encrypt(Password, null, null, null);
            }
            set
            {
                Password = Cryptor.Cryptor.Decrypt(value, null, null, null);
            }
        }
    }
}
