using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Mitavan.Lib.Credentials.Legacy.Models;

namespace Mitavan.Lib.Credentials.Legacy
{
    /// <summary>
    /// The legacy PM Access database (SQL Server). Opening it connects and signs the user in: with a user name, the password
    /// is checked against the stored hash; without one, the user of the last sign-in (local settings) is looked up and his
    /// saved security stamp is kept in ss. Where the server can't be reached or the sign-in fails, Error says why and CloseMe is set.
    /// The server is named by the LegacyDatabase setting.
    /// </summary>
    public class ProjectCloudContext : DbContext
    {
        public string Error = "";
        public bool CloseMe = false;
        public AspNetUser User;
        public string ss = "";
        private readonly int softwareId;

        public virtual DbSet<AspNetUser> AspNetUsers { get; set; }
        public virtual DbSet<AspNetCompanySetting> AspNetCompanySettings { get; set; }
        public virtual DbSet<AspNetNotification> AspNetNotifications { get; set; }
        public virtual DbSet<AspNetSoftwaresNotification> AspNetSoftwaresNotifications { get; set; }
        public virtual DbSet<AspNetSoftware> AspNetSoftwares { get; set; }
        public virtual DbSet<AspNetSoftwaresFile> AspNetSoftwaresFiles { get; set; }

        public class LoginErrorEventArgs : EventArgs
        {
            public bool isAuth { get; set; }
            public string Message { get; set; }
        }

        public ProjectCloudContext(int softwareId, string userName, string passWord)
        {
            this.softwareId = softwareId;
            try
            {
                Database.OpenConnection();
            }
            catch (Exception ex)
            {
                Error = "Unable to reach the sign-in server. " + ex.Message;
                CloseMe = true;
                return;
            }

            if (!string.IsNullOrEmpty(userName))
            {
                var user = AspNetUsers.Include(u => u.Companies).Include(u => u.Roles).Include(u => u.AspNetLogins)
                    .FirstOrDefault(u => u.UserName == userName);
                if (user == null || !VerifyHashedPassword(user.PasswordHash, passWord))
                {
                    Error = "Invalid user name or password.";
                    return;
                }
                User = user;
                ss = user.SecurityStamp;
            }
            else
            {
                var saved = new clsSettings(false).GetUser();
                ss = saved.SS;
                User = AspNetUsers.Include(u => u.Companies).Include(u => u.Roles).Include(u => u.AspNetLogins)
                    .FirstOrDefault(u => u.Id == saved.Id);
            }
        }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            if (!optionsBuilder.IsConfigured)
                optionsBuilder.UseSqlServer(Properties.Settings.Default.LegacyDatabase);
        }

        /// <summary>ASP.NET Identity v3 hashes: 0x01, PRF, iterations, salt length, salt, subkey (PBKDF2).</summary>
        private static bool VerifyHashedPassword(string hashedPassword, string password)
        {
            if (string.IsNullOrEmpty(hashedPassword) || password == null) return false;
            byte[] decoded = Convert.FromBase64String(hashedPassword);
            if (decoded.Length < 13 || decoded[0] != 0x01) return false;
            uint prf = ReadUInt(decoded, 1), iterations = ReadUInt(decoded, 5), saltLength = ReadUInt(decoded, 9);
            if (13 + saltLength >= decoded.Length) return false;
            byte[] salt = decoded.Skip(13).Take((int)saltLength).ToArray();
            byte[] expected = decoded.Skip(13 + (int)saltLength).ToArray();
            var algorithm = prf == 0 ? HashAlgorithmName.SHA1 : prf == 1 ? HashAlgorithmName.SHA256 : HashAlgorithmName.SHA512;
            using (var pbkdf2 = new Rfc2898DeriveBytes(password, salt, (int)iterations, algorithm))
                return pbkdf2.GetBytes(expected.Length).SequenceEqual(expected);
        }

        private static uint ReadUInt(byte[] buffer, int offset) =>
            (uint)(buffer[offset] << 24 | buffer[offset + 1] << 16 | buffer[offset + 2] << 8 | buffer[offset + 3]);
    }

    /// <summary>Database.SqlQueryRaw&lt;T&gt; for EF Core 3.1: runs the SQL with @p0.. parameters and reads the first column.</summary>
    internal static class DatabaseFacadeSqlQueryExtensions
    {
        public static IQueryable<T> SqlQueryRaw<T>(this DatabaseFacade database, string sql, params object[] parameters)
        {
            var connection = database.GetDbConnection();
            if (connection.State != ConnectionState.Open) connection.Open();
            var result = new List<T>();
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                for (int i = 0; i < parameters.Length; i++)
                {
                    var p = command.CreateParameter();
                    p.ParameterName = "@p" + i;
                    p.Value = parameters[i] ?? DBNull.Value;
                    command.Parameters.Add(p);
                }
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                        result.Add((T)Convert.ChangeType(reader.GetValue(0), typeof(T)));
            }
            return result.AsQueryable();
        }
    }
}
