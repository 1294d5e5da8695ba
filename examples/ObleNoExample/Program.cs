/*
 * Reads a command and a file path from the arguments. For "favourites" it loads an XmlSerializer
 * file of SqlConnectionDto if one exists, appends one connection favourite, writes the file back,
 * rereads it and prints each favourite. For "scripts" it builds one script definition with a
 * version per script file, writes it with BinaryFormatter, reads it back and prints each version's
 * first line and whether its back reference still points at the read definition. Both paths print
 * what came back from disk, not the objects in memory. Any other input prints the usage text and
 * returns 1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using ObleNo.DTO.Launcher;
using ObleNo.DTO.Scripts;

namespace ObleNoExample
{
    /// <summary>
    /// Saves a connection favourite as XML, or sends a script set through a file, and prints what is read back.
    /// </summary>
    public static class Program
    {
        const string Usage = "Usage: ObleNoExample favourites FILE SERVER DATABASE [USER PASSWORD] | ObleNoExample scripts FILE NAME SCRIPTFILE...";

        public static int Main(string[] args)
        {
            // Both commands need at least four arguments. With "favourites f.xml srv db", user and
            // password stay null; "scripts" takes every argument from the fourth on as a script
            // file.
            if (args.Length >= 4 && args[0] == "favourites")
                Favourites(args[1], args[2], args[3], args.Length > 4 ? args[4] : null, args.Length > 5 ? args[5] : null);
            else if (args.Length >= 4 && args[0] == "scripts")
                Scripts(args[1], args[2], args.Skip(3).ToArray());
            else
            {
                Console.WriteLine(Usage);
                return 1;
            }
            return 0;
        }

        static void Favourites(string file, string server, string database, string user, string password)
        {
            var serializer = new XmlSerializer(typeof(SqlConnectionDto));
            SqlConnectionDto connections;
            // An existing file is loaded, so the new favourite is added to the ones already saved;
            // a missing file starts an empty set.
            if (File.Exists(file))
                using (var stream = File.OpenRead(file))
                    connections = (SqlConnectionDto)serializer.Deserialize(stream);
            else
                connections = new SqlConnectionDto();
            // A null Favourites, whether from a new DTO or from the file, is replaced before Add
            // is called on it.
            connections.Favourites = connections.Favourites ?? new List<ConnectionFavourite>();

            // Integrated security is set exactly when no user was given.
            connections.Favourites.Add(new ConnectionFavourite
            {
                SqlServer = new SqlServer
                {
                    ServerName = server,
                    Authentication = new SqlServerAuthentication { IntegratedSecurity = user == null, Username = user, Password = password }
                },
                Database = new Database { DatabaseName = database }
            });
            // File.Create truncates the file, so the whole list, the old favourites plus the new
            // one, is rewritten.
            using (var stream = File.Create(file))
                serializer.Serialize(stream, connections);

            // Rereading from disk shows the stored form rather than the objects built above.
            using (var stream = File.OpenRead(file))
                connections = (SqlConnectionDto)serializer.Deserialize(stream);
            foreach (var favourite in connections.Favourites)
            {
                var authentication = favourite.SqlServer.Authentication;
                // A null Username prints "(integrated security)".
                Console.WriteLine($"{favourite.SqlServer.ServerName} {favourite.Database.DatabaseName} user={authentication.Username ?? "(integrated security)"} password={authentication.Password}");
            }
        }

        static void Scripts(string file, string name, string[] scriptFiles)
        {
            // One fresh Guid identifies the definition; each version copies it into its own
            // SYS_SCRIPTSKP_ID and also gets a Guid of its own.
            var definition = new LeegooScriptDefinition { NAME = name, SYS_SCRIPTSKP_ID = Guid.NewGuid() };
            // Versions are numbered from 1 in argument order: with a.sql b.sql, a.sql gets VERSION
            // 1 and b.sql gets VERSION 2. Each version points back at the definition, which makes
            // a cycle.
            definition.SYS_SCRIPTSVERSIONS = scriptFiles.Select((scriptFile, index) => new LeegooScriptVersions
            {
                VERSION = index + 1,
                SCRIPT = File.ReadAllText(scriptFile),
                SYS_SCRIPTSKP_ID = definition.SYS_SCRIPTSKP_ID,
                SYS_SCRIPTSVERSIONS_ID = Guid.NewGuid(),
                LeegooScriptDefinition = definition
            }).ToList();
            var scripts = new LeegooScriptDto { LeegooScriptDefinitions = new List<LeegooScriptDefinition> { definition } };

            // BinaryFormatter keeps object identity within one graph, so the definition-version
            // cycle is restored as shared references; the printout checks this.
            var formatter = new BinaryFormatter();
            using (var stream = File.Create(file))
                formatter.Serialize(stream, scripts);
            using (var stream = File.OpenRead(file))
                scripts = (LeegooScriptDto)formatter.Deserialize(stream);

            // Single throws unless exactly one definition came back.
            var readBack = scripts.LeegooScriptDefinitions.Single();
            Console.WriteLine(readBack.NAME);
            foreach (var version in readBack.SYS_SCRIPTSVERSIONS)
            {
                // Only the first line is printed, with a trailing CR from a Windows line ending
                // removed: "SELECT 1\r\nGO" prints "SELECT 1". A null script prints an empty line.
                var firstLine = (version.SCRIPT ?? "").Split('\n')[0].TrimEnd('\r');
                Console.WriteLine($"  version {version.VERSION}: {firstLine} (points back to definition: {ReferenceEquals(version.LeegooScriptDefinition, readBack)})");
            }
        }
    }
}
