/* Class for connecting to a MySQL database.

   This is the connection class which will connect to the
   MySQL database and run single SQL commands against it.
*/

using System.Windows.Forms;
using MySql.Data.MySqlClient;

using syvevia;

namespace syvevia
{
    public class SQLConnect
    {
        private string _ConString;

        //Store the connection string for the added plugins
        public string ConString
        {
            get
            {
                // Both an empty and a null field count as unset, so the string is built once from
                // MasterConfig and reused on later reads of this instance.
                if (_ConString == "" || _ConString == null)
                {
                    MasterConfig myMasterConfig = new MasterConfig();
                    _ConString = "SERVER=" + myMasterConfig.Server + ";" +
                        "PORT=" + myMasterConfig.Port + ";" +
                        "DATABASE=" + myMasterConfig.Database + ";" +
                        "UID=" + myMasterConfig.Uid + ";" +
                        "PASSWORD=" + myMasterConfig.Password + ";";
                }
                return _ConString;
            }
        }

        /// <summary>
        /// iIgnore is a MySQL error number to suppress; zero means every MySqlException is shown in
        /// a message box.
        /// </summary>
        public static void SQLExecDirect(string sSQL, int iIgnore = 0)
        {
            //Run any single SQL command
            try
            {
                // A fresh instance is made on each call, so the connection string is rebuilt from
                // MasterConfig every time.
                SQLConnect myConnect = new SQLConnect();
                // The connection is disposed when the command fails as well.
                using (MySqlConnection Conn = new MySqlConnection(myConnect.ConString))
                {
                    MySqlCommand cmdMySql = new MySqlCommand(sSQL, Conn);
                    Conn.Open();
                    cmdMySql.ExecuteNonQuery();
                    Conn.Close();
                }

            }
            catch (MySqlException ex)
            {
                // An error is shown unless iIgnore is non-zero and equals the error number, e.g.
                // iIgnore 1062 hides only error 1062.
                if ((iIgnore > 0 && ex.Number != iIgnore) || iIgnore == 0)
                {
                    MessageBox.Show("Error " + ex.Number + " has occurred: " + ex.Message,
                                       "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }


    }
}
