/*
 * Switches the board form between a running state and an idle state, and applies URL filters to
 * the embedded browser. ApplyLastProcess resumes a run when the session's last process flag is
 * "Y": it locks the options, shows progress, starts both save timers and calls GetDetail.
 * ApplyIdleState reverses those settings, stamps LastUpdate in UTC and saves the session.
 * HideWaitingIndicator and AdvanceProgress handle the waiting timer and the progress bar.
 */
using System;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Obsalin;
using Obsalin.Shared;
using Sunny.UI;

// ReSharper disable once CheckNamespace
namespace Obsalin
{
    public partial class FrmBoardComUa : FrmWithCallBack
    {
        private void ApplyLastProcess()
        {
            // BtnContinue is hidden on every call, whether or not a run is resumed.
            BtnContinue.Visible = false;
            if (Session.LastProcess == "Y")
            {
                Category.Enabled = false;
                LimitResults.Enabled = false;
                SaveToList.Enabled = false;
                BtnOtherOptions.Enabled = false;
                BtnActions.Enabled = false;
                Progres.Visible = true;
                BtnExportToExcel.Visible = false;

                Session.IsProcessing = true;
                Session.IsStopScroll = true;

                // The same button now reads Stop, so it ends the resumed run; ApplyIdleState sets
                // it back to Start.
                BtnProses.Text = BaseConfig<TranslationText>.Current.Stop;
                BtnProses.Enabled = true;

                timerSaveSetting.Enabled = true;
                timerSaveToDb.Enabled = true;

                GetDetail();
            }
        }

        private void HideWaitingIndicator()
        {
            TimerWaiting.Stop();
            Waiting.Visible = false;
        }

        private void ApplyFilterUrls()
        {
            if (!string.IsNullOrEmpty(Session.Config.FilterUrls))
            {
                // StringSplitOptions.None keeps empty entries, so two adjacent separators produce
                // an empty filter string that is passed on.
                var filterUrls = Session.Config.FilterUrls.Split(new[] { global::Module1.SERT("镚", 1888392482) }, StringSplitOptions.None);
                Browser.InitFilterUrl(filterUrls, CoreWebView2WebResourceContext.All);
            }
        }

        private void ApplyIdleState()
        {
            Session.IsStopScroll = true;
            Session.IsProcessing = false;
            Category.Enabled = true;
            LimitResults.Enabled = true;
            SaveToList.Enabled = true;
            BtnAddList.Enabled = true;
            BtnRefreshList.Enabled = true;
            BtnOtherOptions.Enabled = true;
            BtnActions.Enabled = true;
            BtnProses.Text = BaseConfig<TranslationText>.Current.Start;
            BtnProses.Enabled = true;
            Progres.Visible = false;
            // Export is offered only when at least one result row exists.
            BtnExportToExcel.Visible = Result.Datas.Count > 0;
            timerSaveSetting.Enabled = false;
            timerSaveToDb.Enabled = false;

            // LastUpdate is set before SaveSession so the saved session carries the new timestamp.
            Session.LastUpdate = DateTime.UtcNow;

            SaveSession(false);
        }

        private void AdvanceProgress()
        {
            Progres.Value += 1;
        }
    }
}
