using AngleSharp.Html.Parser;
using Newtonsoft.Json;
using Serenity;
using System.Windows.Forms;
using Mapster;
using AngleSharp;
using static Obsalin.AppSession;

namespace Obsalin
{
    public partial class FrmBoardComUa : FrmWithCallBack
    {
    }
}
