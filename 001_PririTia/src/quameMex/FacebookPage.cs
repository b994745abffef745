/*
 * Holds one page's id, name and AccessToken as settable properties and has no behavior of its own.
 */
using PririTia.brabeBex;
using System.Net.Mail;
using System.Text.Json;
using System.Web;
using static PririTia.brabeBex.AdsReports;
using static PririTia.raldaDex;

namespace PririTia.quameMex
{
    class FacebookPage
    {
        internal string id { get; set; }
        internal string name { get; set; }

        internal string AccessToken { get; set; }
    }
}
