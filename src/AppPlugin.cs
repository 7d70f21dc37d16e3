/*
 * Wraps an account as a plugin: the constructor builds the board form and a template form that is
 * handed that board form, Start, Stop and ResetCount forward to the board form, and Name joins the
 * account's code and id.
 */
using System.Threading.Tasks;

namespace Obsalin
{
    public class AppPlugin : IPlugin2
    {
        public readonly Account Account;
        public readonly FrmBoardComUa FrmPlugin;
        public readonly FrmTemplate FrmTemplate;

        public AppPlugin(Account account, dynamic frmMenu)
        {
            this.Account = account;
            FrmPlugin = new FrmBoardComUa(account, frmMenu);
            // The template form receives the board form, so FrmPlugin must be built first.
            this.FrmTemplate = new FrmTemplate(account, frmMenu, FrmPlugin);
        }

        public string Name()
        {
            // The result is the account code, one separator character, then the account id.
            return this.Account.Code + NameSeparator() + this.Account.Id;
        }

        public FrmTemplate PluginForm()
        {
            return this.FrmTemplate;
        }

        public async Task Start()
        {
            FrmPlugin.Start();
        }

        public void Stop()
        {
            FrmPlugin.Close();
        }

        public void ResetCount()
        {
            FrmPlugin.ResetCount();
        }

        private static string NameSeparator()
        {
            // The separator is computed by XOR of a char with an int, and the unchecked cast keeps
            // only the low 16 bits as the character.
            return unchecked((char)('\uF5FD' ^ 2071262668)).ToString();
        }
    }
}
