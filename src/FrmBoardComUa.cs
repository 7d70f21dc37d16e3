/*
 * Runs one account's lead collection on a form and keeps its progress in a per-account JSON
 * session file. Start builds a default AppSession, overlays the saved file on it and binds the
 * results to the grid. GetDetail takes targets from the front of the queue one at a time. For each
 * target it fetches the page, reads the heading and the first tel: link, and then ignores, updates
 * or inserts the lead by Id. The process button starts a run or asks the current one to stop, and
 * a timer and ResetCount write the session back to disk.
 */
using AngleSharp.Html.Parser;
using Newtonsoft.Json;
using Serenity;
using System.Windows.Forms;
using Mapster;
using AngleSharp;
using static Obsalin.AppSession;
using System;
using System.IO;
using System.Threading.Tasks;

namespace Obsalin
{
    public partial class FrmBoardComUa : FrmWithCallBack
    {
        public readonly Account Account;
        public AppSession Session;

        public FrmBoardComUa(Account account, dynamic frmMenu)
        {
            this.Account = account;
            InitializeComponent();
        }

        /// <summary>
        /// This is a relative path. For example, Code "A" and Id "7" give "A_7.json" in the current
        /// working directory.
        /// </summary>
        private string SessionFile => Account.Code + "_" + Account.Id + ".json";

        public void Start()
        {
            Session = new AppSession(Account.Code, Account.Id, new AppSettings());
            // PopulateObject overwrites only the properties found in the file, so any that are
            // missing keep the constructor defaults.
            if (File.Exists(SessionFile))
                JsonConvert.PopulateObject(File.ReadAllText(SessionFile), Session);
            // The grid shares the session's list rather than a copy.
            Result.Datas = Session.Results;
            ApplyFilterUrls();
            HideWaitingIndicator();
            ApplyLastProcess();
        }

        public void ResetCount()
        {
            Session.JmlInsert = 0;
            Session.JmlUpdate = 0;
            Session.JmlIgnored = 0;
            // Saving with the current IsProcessing value keeps LastProcess true to whether a run
            // is going.
            SaveSession(Session.IsProcessing);
        }

        /// <summary>A session saved while a run goes on is resumed by the next Start.</summary>
        private void SaveSession(bool isProcessing)
        {
            Session.LastProcess = isProcessing ? "Y" : "";
            File.WriteAllText(SessionFile, JsonConvert.SerializeObject(Session));
        }

        private async void GetDetail()
        {
            var random = new Random();
            Progres.Maximum = Session.Targets.Count;
            Progres.Value = 0;
            // IsProcessing is checked only between targets, so a stop request waits for the
            // current fetch and delay to finish.
            while (Session.IsProcessing && Session.Targets.Count > 0)
            {
                var target = Session.Targets[0];
                var page = new HtmlParser().ParseDocument(await Browser.GetHtml(target.Url));
                // The form can close while awaiting, and returning here keeps the loop from
                // touching disposed controls.
                if (IsDisposed)
                    return;
                var lead = new Lead { Id = target.Id, Url = target.Url, Name = page.QuerySelector("h1")?.TextContent.Trim() };
                // Substring(4) removes the "tel:" prefix, so "tel:123" gives "123".
                lead.Phone = page.QuerySelector("a[href^='tel:']")?.GetAttribute("href").Substring(4);
                var index = Session.Results.FindIndex(r => r.Id == lead.Id);
                // The phone check comes first, so when only leads with phones are saved, a lead
                // without one never replaces an earlier stored one.
                if (string.IsNullOrEmpty(lead.Phone) && Session.Config.IsSaveOnlyHasPhone)
                    Session.JmlIgnored++;
                else if (index >= 0)
                {
                    Session.Results[index] = lead;
                    Session.JmlUpdate++;
                }
                else
                {
                    Session.Results.Add(lead);
                    Session.JmlInsert++;
                }
                Result.Datas = Session.Results;
                // A target is removed only after its lead is handled, so a session saved before
                // this point fetches it again.
                Session.Targets.RemoveAt(0);
                AdvanceProgress();
                // The upper bound of Next is exclusive, so the +1 includes the maximum: a minimum
                // of 2 and a maximum of 5 wait 2 to 5 seconds.
                await Task.Delay(1000 * random.Next(Session.Config.IntervalDetailMin, Session.Config.IntervalDetailMax + 1));
                if (IsDisposed)
                    return;
            }
            ApplyIdleState();
        }

        private void BtnProses_Click(object sender, EventArgs e)
        {
            if (Session.IsProcessing)
            {
                // The run ends after the current target; ApplyIdleState enables the button again.
                Session.IsProcessing = false;
                BtnProses.Enabled = false;
                return;
            }
            Session.LastProcess = "Y";
            ApplyLastProcess();
        }

        private void timerSaveSetting_Tick(object sender, EventArgs e)
        {
            // Each tick writes the whole session, including the queue and counters, with
            // LastProcess set to "Y".
            SaveSession(true);
        }
    }
}
