using System.Windows.Forms;
using Obsalin.Shared;

namespace Obsalin
{
    partial class FrmBoardComUa
    {
        private System.ComponentModel.IContainer components;
        private ComboBox Category, SaveToList;
        private NumericUpDown LimitResults;
        private Button BtnProses, BtnContinue, BtnOtherOptions, BtnActions, BtnExportToExcel, BtnAddList, BtnRefreshList;
        private ProgressBar Progres;
        private Label Waiting;
        private Timer timerSaveSetting, timerSaveToDb, TimerWaiting;
        private ResultGrid Result;
        private BrowserView Browser = new BrowserView();

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            timerSaveSetting = new Timer(components) { Interval = 5000 };
            timerSaveToDb = new Timer(components);
            TimerWaiting = new Timer(components);
            var top = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            top.Controls.AddRange(new Control[]
            {
                Category = new ComboBox(), SaveToList = new ComboBox(), LimitResults = new NumericUpDown(),
                BtnProses = new Button { Text = BaseConfig<TranslationText>.Current.Start },
                BtnContinue = new Button { Text = "Continue" }, BtnOtherOptions = new Button { Text = "Options" },
                BtnActions = new Button { Text = "Actions" }, BtnExportToExcel = new Button { Text = "Excel" },
                BtnAddList = new Button { Text = "Add list" }, BtnRefreshList = new Button { Text = "Refresh" },
                Progres = new ProgressBar { Visible = false }, Waiting = new Label { Text = "..." },
            });
            BtnProses.Click += BtnProses_Click;
            timerSaveSetting.Tick += timerSaveSetting_Tick;
            Controls.Add(Result = new ResultGrid { Dock = DockStyle.Fill, AllowUserToAddRows = false });
            Controls.Add(top);
            ClientSize = new System.Drawing.Size(900, 500);
        }

        protected override void Dispose(bool disposing)
        {
            // Close() disposes a form without FormClosing when its handle was never made.
            if (disposing && Session != null && Session.IsProcessing)
                SaveSession(true);
            if (disposing)
                components?.Dispose();
            base.Dispose(disposing);
        }
    }
}
