/*
 * xUnit tests that round-trip the ObleNo DTOs through the two serializers the example program
 * uses. The first test writes two favourites to XML in memory, one with a user and password and
 * one with integrated security. It checks that the clear password is absent while an
 * EncryptedPassword element is present, and that reading the XML back restores the password and
 * leaves the integrated one null. The second test passes a definition with two versions through
 * BinaryFormatter and checks its values, the version order and the back references.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using ObleNo.DTO.Launcher;
using ObleNo.DTO.Scripts;
using Xunit;

namespace Tests
{
    public class ObleNoTests
    {
        /// <summary>
        /// Fixes the database name, so the two favourites differ only in server and authentication.
        /// </summary>
        static ConnectionFavourite Favourite(string server, SqlServerAuthentication authentication) =>
            new ConnectionFavourite { SqlServer = new SqlServer { ServerName = server, Authentication = authentication }, Database = new Database { DatabaseName = "Db" } };

        [Fact]
        public void FavouritesKeepOnlyTheEncryptedPasswordInXml()
        {
            var connections = new SqlConnectionDto
            {
                Favourites = new List<ConnectionFavourite>
                {
                    Favourite("sql1", new SqlServerAuthentication { Username = "sa", Password = "S3cret!" }),
                    Favourite("sql2", new SqlServerAuthentication { IntegratedSecurity = true })
                }
            };
            var serializer = new XmlSerializer(typeof(SqlConnectionDto));
            var xml = new StringWriter();
            serializer.Serialize(xml, connections);

            // Searches the whole XML text, so the clear value showing up in any element or
            // attribute fails the test.
            Assert.DoesNotContain("S3cret!", xml.ToString());
            Assert.Contains("<EncryptedPassword>", xml.ToString());

            var read = (SqlConnectionDto)serializer.Deserialize(new StringReader(xml.ToString()));
            Assert.Equal("S3cret!", read.Favourites[0].SqlServer.Authentication.Password);
            Assert.Equal("sa", read.Favourites[0].SqlServer.Authentication.Username);
            Assert.True(read.Favourites[1].SqlServer.Authentication.IntegratedSecurity);
            // A favourite saved without a password must come back with Password null, not an empty
            // string.
            Assert.Null(read.Favourites[1].SqlServer.Authentication.Password);
        }

        [Fact]
        public void ScriptSetSurvivesBinarySerializationWithItsBackReferences()
        {
            var definition = new LeegooScriptDefinition { NAME = "Startup", SYS_SCRIPTSKP_ID = Guid.NewGuid(), TYPE = ScriptType.UserScript };
            definition.SYS_SCRIPTSVERSIONS = new List<LeegooScriptVersions>
            {
                new LeegooScriptVersions { VERSION = 1, SCRIPT = "one", SYS_SCRIPTSKP_ID = definition.SYS_SCRIPTSKP_ID, LeegooScriptDefinition = definition },
                new LeegooScriptVersions { VERSION = 2, SCRIPT = "two", SYS_SCRIPTSKP_ID = definition.SYS_SCRIPTSKP_ID, LeegooScriptDefinition = definition }
            };
            var formatter = new BinaryFormatter();
            var stream = new MemoryStream();
            formatter.Serialize(stream, new LeegooScriptDto { LeegooScriptDefinitions = new List<LeegooScriptDefinition> { definition } });
            // Serialize leaves the stream at its end, so it is rewound before reading.
            stream.Position = 0;

            var read = Assert.Single(((LeegooScriptDto)formatter.Deserialize(stream)).LeegooScriptDefinitions);
            Assert.Equal("Startup", read.NAME);
            Assert.Equal(ScriptType.UserScript, read.TYPE);
            // Assert.Collection also checks count and order (exactly two versions, 1 then 2), and
            // Assert.Same requires each back reference to be the very same read definition object.
            Assert.Collection(read.SYS_SCRIPTSVERSIONS,
                v => { Assert.Equal(1, v.VERSION); Assert.Equal("one", v.SCRIPT); Assert.Same(read, v.LeegooScriptDefinition); },
                v => { Assert.Equal(2, v.VERSION); Assert.Equal("two", v.SCRIPT); Assert.Same(read, v.LeegooScriptDefinition); });
        }
    }
}
