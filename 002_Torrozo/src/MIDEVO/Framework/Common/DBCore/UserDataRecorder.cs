/*
 * Stores, deletes and lists user accounts in the "user" table through the static DB helper. SQL
 * text is built by concatenation, with EscapeSql doubling single quotes in each value.
 */
using Torrozo.Core.RT.DBCore;
using MIDEVO.Framework.Common.ControlDataContext;
using System;
using System.Collections.Generic;

namespace MIDEVO.Framework.Common.DBCore
{
    public class UserDataRecorder
    {
        public static void InserUser(UserItem userItem)
        {
            // A null field becomes the empty literal '' because EscapeSql returns null and C#
            // string concatenation treats null as empty.
            DB.Insert("INSERT INTO \"user\" (\"UserName\",\"Role\",\"Password\",\"Notes\") VALUES ('" + EscapeSql(userItem.Name) + "','" + EscapeSql(userItem.Role) + "','" + EscapeSql(userItem.Password) + "','" + EscapeSql(userItem.Notes) + "');");
        }

        public static void DeleteUser(string userName)
        {
            // Removes every row with exactly this UserName; if no row matches, the table is
            // unchanged.
            DB.Insert("DELETE FROM \"user\" where \"UserName\"='" + EscapeSql(userName) + "';");
        }

        public static List<UserItem> GetUserItems()
        {
            List<UserItem> users = new List<UserItem>();

            var result = DB.ExecuteDataset(string.Format("SELECT * FROM \"user\""));

            // Only the first table of the result is read, and an empty table yields an empty list.
            for (int i = 0; i < result.Tables[0].Rows.Count; i++)
            {
                users.Add(new UserItem
                {
                    No = Convert.ToInt32(result.Tables[0].Rows[i]["No"]),
                    Name = result.Tables[0].Rows[i]["UserName"].ToString(),
                    Role = result.Tables[0].Rows[i]["Role"].ToString(),
                    Password = result.Tables[0].Rows[i]["Password"].ToString(),
                    Notes = result.Tables[0].Rows[i]["Notes"].ToString()
                });
            }

            // Each row has already been copied into a UserItem, so clearing the dataset leaves the
            // returned list intact.
            result.Clear();

            return users;
        }

        private static string EscapeSql(string value)
        {
            // Doubles each single quote, so it's becomes it''s inside the SQL literal.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
