/*
 * Defines plain data holders nested in the SettingsiTax control. ApplicationSettings carries one
 * application's identity, credentials and endpoint, and can be built only through Init, which sets
 * defaults, or Load, which copies from a calveMexHelper.calveMexApplication. UserSettings
 * describes one user and owns a list of UserApp records, one for each application that user is
 * linked to. AppUser holds similar per-user fields without that list. The DisplayName properties
 * build the text shown for an entry and fall back to a "new" placeholder when the key field is
 * blank.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Lanrolin.Core;
using Lanrolin.Core.Helpers;
using Lanrolin.Core.Interfaces;

namespace Lanrolin.Interface.SettingsControls
{
    public partial class SettingsiTax : UserControl
    {
        public class ApplicationSettings {
            public string DisplayName {
                // Needs a non-whitespace ApplicationName: "X" with company "Y" gives "X (Y)", "X"
                // with a blank company gives "X", and a blank name gives "<New..>" whatever the
                // company is.
                get
                {
                    if (!string.IsNullOrWhiteSpace(ApplicationName))
                    {
                        if (!string.IsNullOrWhiteSpace(CompanyName))
                        {
                            return ApplicationName + " (" + CompanyName + ")";
                        }
                        else
                            return ApplicationName;
                    }
                    else
                        return "<New..>";
                }
            }
            public string ApplicationName { get; set; }
            public string CompanyName { get; set; }
            public string CompanyVatNumber { get; set; }
            public string RefusalEmail { get; set; }
            public string ApplicationId { get; set; }
            public string ApplicationSecret { get; set; }
            public int RedirectPort { get; set; }
            public string BaseURL { get; set; }
            public string Scope { get; set; }

            /// <summary>
            /// Private, so instances come only from Init or Load.
            /// </summary>
            private ApplicationSettings() {}

            /// <summary>
            /// Leaves the name, company, id and secret null, so DisplayName of a fresh instance is
            /// "&lt;New..&gt;".
            /// </summary>
            public static ApplicationSettings Init() {
                var a = new ApplicationSettings();
                a.RedirectPort = 3333;
                a.BaseURL = Core.Settings.calveMexDefaultURL;
                a.Scope = "invoices_scope";
                return a;
            }

            /// <summary>
            /// Copies each field of app one by one; app is dereferenced at once, so it must not be
            /// null.
            /// </summary>
            public static ApplicationSettings Load(calveMexHelper.calveMexApplication app) {
                var a = new ApplicationSettings();
                a.ApplicationName = app.ApplicationName;
                a.CompanyName = app.CompanyName;
                a.CompanyVatNumber = app.CompanyVatNumber;
                a.RefusalEmail = app.RefusalEmail;
                a.ApplicationId = app.ApplicationId;
                a.ApplicationSecret = app.ApplicationSecret;
                a.RedirectPort = app.RedirectPort;
                a.BaseURL = app.BaseURL;
                a.Scope = app.Scope;
                return a;

            }
            
        }

        public class UserApp
        {
            /// <summary>
            /// Defaults to empty strings, so these are not null unless a constructor is passed
            /// null.
            /// </summary>
            public string ApplicationName { get; set; } = string.Empty;
            public string CompanyName { get; set; } = string.Empty;
            public string CompanyVatNumber { get; set; } = string.Empty;
            public DateTime? TokenExpirationDate { get; set; }
            public DateTime? LastConnection { get; set; }

            private UserApp() {}

            /// <summary>
            /// Same as the five-argument constructor with both dates set to null.
            /// </summary>
            public UserApp(string appname, string company, string vatnum)
            {
                ApplicationName = appname;
                CompanyName = company;
                CompanyVatNumber = vatnum;
                TokenExpirationDate = null;
                LastConnection = null;
            }

            public UserApp(string appname, string company, string vatnum, DateTime? tokenExpirationDate, DateTime? lastConnection)
            {
                ApplicationName = appname;
                CompanyName = company;
                CompanyVatNumber = vatnum;
                TokenExpirationDate = tokenExpirationDate;
                LastConnection = lastConnection;
            }

        }

        public class AppUser
        {
            public string UserId { get; set; }
            public string UserName { get; set; }
            public string WarningEmail { get; set; }
            public DateTime? TokenExpirationDate { get; set; }
            public DateTime? LastConnection { get; set; }

        }

        public class UserSettings
        {
            public string DisplayName {
                // UserId is tested with IsNullOrEmpty, not IsNullOrWhiteSpace, so a UserId of
                // spaces is still shown. For example, "u1" with name "Ann" gives "u1 (Ann)", and
                // an empty UserId gives "<New...>".
                get
                {
                    if (!string.IsNullOrEmpty(UserId))
                    {
                        if (!string.IsNullOrWhiteSpace(UserName))
                        {
                            return UserId + " (" + UserName + ")";
                        }
                        else
                            return UserId;
                    }
                    else
                        return "<New...>";
                }
            }
            public string UserId { get; set; } = string.Empty;
            public string UserName { get; set; } = string.Empty;
            public string WarningEmail { get; set; } = string.Empty;
            /// <summary>
            /// Starts as an empty list, so callers can add entries without first creating the list.
            /// </summary>
            public List<UserApp> UserApps { get; set; } = new List<UserApp>();
        }

    }
}
