/*
 * Picks or runs a function depending on a call type string. ChangeOperationFunction runs on the UI
 * context and produces a location in one of two ways: it asks QueryBuilder for a batch insight
 * location, or it shows a modal search form whose OK result replaces the location.
 * RunFunctionAccountsAsync later runs the matching accounts routine on the arguments. Both methods
 * check the token first and set isRunningFunction, which is false while a function is being chosen
 * and true while one runs.
 */
using System.Windows.Forms;
using Microsoft.CSharp.RuntimeBinder;
namespace PririTia.quameMex
{
    internal partial class Connector
    {
        async Task<List<string>> ChangeOperationFunction(string functionType, List<string> currentLocation, string callType, CancellationTokenSource cts)
        {
            List<string> result;
            // A token that is already cancelled returns the input location unchanged, before any
            // shared field is touched.
            if (cts.IsCancellationRequested)
                return currentLocation;
            // Switches to the UI context first, since the branches below show modal forms and set
            // shared fields.
            if (!raldaDex.IsOnUiThread)
                await raldaDex.UiContext;

            // Stores the token and the starting location in fields shared with the rest of
            // Connector. newLocation gets the input location, not the value this method returns.
            activeCancellation = cts;
            newLocation = currentLocation;

            isRunningFunction = false;
            // Both insight call types pass the same input string and the numbers 700 and 800 to
            // QueryBuilder and return its result as is.
            if (callType == "4 Basic Insight Calls")
            {
                string inputFunction = "τConnector.GetFunctions.ReadPostCall arguments";

                result = await QueryBuilder.ChangeBatchInsightadset(inputFunction, currentLocation, 700, 800, cts);
            }
            else if (callType == "4 Basic Insight Calls for Facebook Lead Gen")
            {
                string inputFunction = "τConnector.GetFunctions.ReadPostCall arguments";

                result = await QueryBuilder.ChangeBatchInsightadset(inputFunction, currentLocation, 700, 800, cts);
            }
            else if (callType == "Advanced Insights Call")
            {
                // Each form branch shows a modal dialog built from this connector and the current
                // location. Only an OK result replaces the location. An exception from the form is
                // logged, and the location held so far is returned.
                try
                {
                    FunctionSearch frmFunctionSearch1 = new FunctionSearch(this, currentLocation);

                    if (frmFunctionSearch1.ShowDialog() == DialogResult.OK)
                    {
                        currentLocation = frmFunctionSearch1.GetFunction();
                    }
                }
                catch (Exception ex)
                {
                    raldaDex.Log.WriteError("Error opening to function wizard form: " + ex.Message);
                }

                result = currentLocation;
            }
            else if (callType == "RunReportSearch Call")
            {
                try
                {
                    RunReportSearch strFunctionWizardRunReport = new RunReportSearch(this, currentLocation);

                    if (strFunctionWizardRunReport.ShowDialog() == DialogResult.OK)
                    {
                        currentLocation = strFunctionWizardRunReport.GetFunction();
                    }
                }
                catch (Exception ex)
                {
                    raldaDex.Log.WriteError("Error opening to function wizard form: " + ex.Message);
                }

                result = currentLocation;
            }
            else if (callType == "Lead Call")
            {
                try
                {
                    LeadSearch frmFunctionLead1 = new LeadSearch(this, currentLocation);

                    if (frmFunctionLead1.ShowDialog() == DialogResult.OK)
                    {
                        currentLocation = frmFunctionLead1.GetFunction();
                    }
                }
                catch (Exception ex)
                {
                    raldaDex.Log.WriteError("Error opening to function wizard form: " + ex.Message);
                }

                result = currentLocation;
            }
            else if (callType == "LeadGen Call")
            {
                try
                {
                    LeadGenForm towebconnector2 = new LeadGenForm(this, currentLocation);

                    if (towebconnector2.ShowDialog() == DialogResult.OK)
                    {
                        currentLocation = towebconnector2.GetFunction();
                    }
                }
                catch (Exception ex)
                {
                    raldaDex.Log.WriteError("Error opening to function wizard form: " + ex.Message);
                }

                result = currentLocation;
            }
            else
            {
                // An unrecognised call type returns the location unchanged.
                result = currentLocation;
            }

            return result;
        }

        async Task<object> RunFunctionAccountsAsync(string arguments, string callType, CancellationTokenSource cts)
        {
            // A cancelled token returns null without setting isRunningFunction.
            if (cts.IsCancellationRequested)
                return null;

            // Marks that a function is running, the opposite of the value ChangeOperationFunction
            // sets.
            isRunningFunction = true;
            object c = null;
            // Each recognised call type maps to one accounts routine, called synchronously on the
            // arguments; any other call type leaves c null.
            if (callType == "4 Basic Insight Calls")
            {
                c = RunFunctionAccounts(arguments);
            }
            else if (callType == "4 Basic Insight Calls for Facebook Lead Gen")
            {
                c = AccountsFunMapleads(arguments);
            }
            else if (callType == "Advanced Insights Call")
            {
                c = AccountsfunFunadvance(arguments);
            }
            else if (callType == "RunReportSearch Call")
            {
                c = AccountsfunFunRunReportedsearch(arguments);
            }
            else if (callType == "Lead Call")
            {
                c = AccountsFunMaplead(arguments);
            }

            // The result is handed back from the UI context, switching to it only if the method is
            // not already there.
            if (!raldaDex.IsOnUiThread)
                await raldaDex.UiContext;

            return c;
        }
    }
}
