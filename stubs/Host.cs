// Stand-in for the program that loads this plug-in and for the parts of its shared library that
// the plug-in uses: only the members that the plug-in and Main call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Obsalin
{
    public interface IPlugin2
    {
        string Name();
        FrmTemplate PluginForm();
        Task Start();
        void Stop();
        void ResetCount();
    }

    public class Account
    {
        public string Code { get; set; }
        public string Id { get; set; }
    }

    public class FrmWithCallBack : Form
    {
    }

    public class FrmTemplate : Form
    {
        public FrmTemplate(Account account, dynamic frmMenu, FrmWithCallBack form)
        {
            form.TopLevel = false;
            form.FormBorderStyle = FormBorderStyle.None;
            form.Dock = DockStyle.Fill;
            ClientSize = form.Size;
            Controls.Add(form);
            form.Show();
        }
    }

    public class Lead
    {
        public string Id { get; set; }
        public string Url { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
    }

    public class LeadTarget
    {
        public string Id { get; set; }
        public string Url { get; set; }
    }

    public class Log
    {
    }

    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var type = Assembly.LoadFrom(AppDomain.CurrentDomain.BaseDirectory + "BoardComUa.dll").GetTypes().First(t => t.IsClass && typeof(IPlugin2).IsAssignableFrom(t));
            var plugin = (IPlugin2)Activator.CreateInstance(type, new Account { Code = "board", Id = "1" }, null);
            var form = plugin.PluginForm();
            form.Shown += (sender, e) => plugin.Start();
            Application.Run(form);
        }
    }
}

namespace Obsalin.Shared
{
    public class BaseConfig<T> where T : new()
    {
        public static T Current { get; } = new T();
    }

    public class TranslationText
    {
        public string Start { get; set; } = "Start";
        public string Stop { get; set; } = "Stop";
    }

    /// <summary>Results grid: shows its Datas list, bound anew on each set.</summary>
    public class ResultGrid : DataGridView
    {
        private List<Lead> datas;

        public List<Lead> Datas
        {
            get { return datas; }
            set { datas = value; DataSource = null; DataSource = value; }
        }
    }

    /// <summary>Stands in for the host's WebView2 browser, which does not run here.</summary>
    public class BrowserView : Control
    {
        private List<Regex> filters = new List<Regex>();

        public void InitFilterUrl(string[] urls, CoreWebView2WebResourceContext context)
        {
            filters = urls.Select(u => new Regex("^" + Regex.Escape(u).Replace(@"\*", ".*") + "$")).ToList();
        }

        public Task<string> GetHtml(string url)
        {
            if (filters.Any(f => f.IsMatch(url)))
                return Task.FromResult("");
            return new WebClient { Encoding = Encoding.UTF8 }.DownloadStringTaskAsync(url);
        }
    }
}
