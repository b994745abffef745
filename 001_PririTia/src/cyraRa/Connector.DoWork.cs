/*
 * Routes a function's argument list to an editing dialog chosen from the function's name, and
 * returns the list as it stands after that dialog. DoWork first moves onto the main thread. It
 * then records the cancellation source, the argument list and a cleared modal flag on the
 * connector. Next it reads the function name from the prefixed argument and maps that name to a
 * form type. Each form type either opens a modal Windows Forms dialog built with this connector,
 * keeping its GetFunction result only on OK, or awaits FunctionDialog.ShowAsync with a page name.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using ExcelDna.Integration;
using System.Threading;
using Microsoft.CSharp.RuntimeBinder;
using Binder = Microsoft.CSharp.RuntimeBinder.Binder;
using System.Windows;


// ReSharper disable once CheckNamespace
namespace PririTia.cyraRa
{
 internal partial class Connector
    {

        #region Methods

        /// <summary>
        /// Returns the list to use in place of functionArgs. The caller gets back the same list it
        /// passed on cancellation, on a dialog closed without OK, on a caught dialog exception, or
        /// when no form type matches.
        /// </summary>
        internal async System.Threading.Tasks.Task<List<string>> DoWork(List<string> functionArgs, CancellationTokenSource cts) {
            // A source that is already cancelled returns early, before any shared state is touched
            // or any thread switch happens.
            if (cts.IsCancellationRequested)
                return functionArgs;
            Activity.Ping();
            // Forms are created and shown below, so the rest of the method must run on the main
            // thread; awaiting the context resumes there when the call arrives from another
            // thread.
            if (!raldaDex.IsOnMainThread)
                await raldaDex.MainThreadContext;
            // These assignments overwrite whatever the previous call left on the connector, after
            // the thread switch and before any dialog is built with this connector.
            AxisEditorCmdPrompt = cts;
            CurrentFunction = functionArgs;
            ActiveModalWindow = false;
            var functionName = string.Empty;
            // Every argument is scanned, so if several carry the prefix, the last one wins; with
            // none, functionName stays empty.
            foreach (var arg in functionArgs) {
                if (arg.StartsWith(raldaDex.Strings[337])) {
                    functionName = arg.Substring(raldaDex.Strings[337].Length);
                }
            }
            // formType stays null when no rule matches, which skips every branch below and reaches
            // the final return. Rules are tested in order, so a name that fits an earlier rule
            // never reaches a later prefix test.
            string formType = null;
            if (functionName == raldaDex.Strings[2335]) {
                formType = raldaDex.Strings[2670];
            } else if (functionName == raldaDex.Strings[2344] || functionName == raldaDex.Strings[2345] || functionName == raldaDex.Strings[2671]) {
                formType = raldaDex.Strings[2672];
            } else if (functionName.StartsWith(raldaDex.Strings[2673])) {
                formType = raldaDex.Strings[2674];
            } else if (functionName == raldaDex.Strings[2396] || functionName == raldaDex.Strings[2397] || functionName == raldaDex.Strings[2398] || functionName == raldaDex.Strings[2399] || functionName == raldaDex.Strings[2400]) {
                formType = raldaDex.Strings[2675];
            } else if (functionName == raldaDex.Strings[2401] || functionName == raldaDex.Strings[2402] || functionName == raldaDex.Strings[2403] || functionName == raldaDex.Strings[2404] || functionName == raldaDex.Strings[2676] || functionName == raldaDex.Strings[2405]) {
                formType = raldaDex.Strings[2677];
            } else if (functionName.StartsWith(raldaDex.Strings[2422])) {
                formType = raldaDex.Strings[2678];
            }
            if (formType == raldaDex.Strings[2076]) {
                var page = raldaDex.Strings[2679];
                // The dialog's result is returned directly. The same cancellation source and the
                // 700 and 800 arguments used by every ShowAsync call here are passed along.
                return await FunctionDialog.ShowAsync(page, functionArgs, 700, 800, cts);
            } else if (formType == raldaDex.Strings[2672]) {
                // On OK, the dialog's GetFunction list replaces the arguments, and any other
                // result keeps them. An exception from building or showing the form is logged with
                // the form type and message, then swallowed, so the original list comes back.
                try {
                    var targetingForm = new Form_Targeting(this, functionArgs);
                    if (targetingForm.ShowDialog() == DialogResult.OK) {
                        functionArgs = targetingForm.GetFunction();
                    }
                } catch (Exception ex) {
                    raldaDex.Logger.Log("!Exception " + formType + raldaDex.Separator + ex?.Message);
                }
                return functionArgs;
            } else if (formType == raldaDex.Strings[2674]) {
                // Same OK-or-keep handling and logged, swallowed exceptions as the targeting form
                // above.
                try {
                    var unsubscribedForm = new Form_Unsubscribed(this, functionArgs);
                    if (unsubscribedForm.ShowDialog() == DialogResult.OK) {
                        functionArgs = unsubscribedForm.GetFunction();
                    }
                } catch (Exception ex) {
                    raldaDex.Logger.Log("!Exception " + formType + raldaDex.Separator + ex?.Message);
                }
                return functionArgs;
            } else if (formType == raldaDex.Strings[2675]) {
                // The value assigned for the five exact names is handled here with the same modal
                // pattern.
                try {
                    var contactsListForm = new Form_ContactsList(this, functionArgs);
                    if (contactsListForm.ShowDialog() == DialogResult.OK) {
                        functionArgs = contactsListForm.GetFunction();
                    }
                } catch (Exception ex) {
                    raldaDex.Logger.Log("!Exception " + formType + raldaDex.Separator + ex?.Message);
                }
                return functionArgs;
            } else if (formType == raldaDex.Strings[2677]) {
                // The value assigned for the six exact names, including one taken from a different
                // part of the string table, is handled here.
                try {
                    var opportunitiesForm = new OpportunitiesList(this, functionArgs);
                    if (opportunitiesForm.ShowDialog() == DialogResult.OK) {
                        functionArgs = opportunitiesForm.GetFunction();
                    }
                } catch (Exception ex) {
                    raldaDex.Logger.Log("!Exception " + formType + raldaDex.Separator + ex?.Message);
                }
                return functionArgs;
            } else if (formType == raldaDex.Strings[2678]) {
                // The value assigned for the second prefix rule opens this form with the same
                // modal pattern.
                try {
                    var contactsForm = new contacts_get_Test(this, functionArgs);
                    if (contactsForm.ShowDialog() == DialogResult.OK) {
                        functionArgs = contactsForm.GetFunction();
                    }
                } catch (Exception ex) {
                    raldaDex.Logger.Log("!Exception " + formType + raldaDex.Separator + ex?.Message);
                }
                return functionArgs;
            } else if (formType == raldaDex.Strings[2680]) {
                try {
                    var updateContactForm = new UpdateContact(this, functionArgs);
                    if (updateContactForm.ShowDialog() == DialogResult.OK) {
                        functionArgs = updateContactForm.GetFunction();
                    }
                } catch (Exception ex) {
                    raldaDex.Logger.Log("!Exception " + formType + raldaDex.Separator + ex?.Message);
                }
                return functionArgs;
            } else if (formType == raldaDex.Strings[2681]) {
                var page = raldaDex.Strings[2682];
                return await FunctionDialog.ShowAsync(page, functionArgs, 700, 800, cts);
            } else if (formType == raldaDex.Strings[2683] || formType == raldaDex.Strings[2670]) {
                var page = raldaDex.Strings[2684];
                return await FunctionDialog.ShowAsync(page, functionArgs, 700, 800, cts);
            } else if (formType == raldaDex.Strings[2685]) {
                var page = raldaDex.Strings[2686];
                return await FunctionDialog.ShowAsync(page, functionArgs, 700, 800, cts);
            } else if (formType == raldaDex.Strings[2687]) {
                var page = raldaDex.Strings[2688];
                return await FunctionDialog.ShowAsync(page, functionArgs, 700, 800, cts);
            } else if (formType == raldaDex.Strings[2689]) {
                var page = raldaDex.Strings[2690];
                return await FunctionDialog.ShowAsync(page, functionArgs, 700, 800, cts);
            } else if (formType == raldaDex.Strings[2691]) {
                var page = raldaDex.Strings[2692];
                return await FunctionDialog.ShowAsync(page, functionArgs, 700, 800, cts);
            }
            // Reached when formType is null or equals none of the values compared above.
            return functionArgs;
        }
        #endregion
    }
}
