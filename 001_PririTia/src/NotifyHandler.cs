using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace PririTia
{
    public partial class NotifyHandler : INotifyPropertyChanged
    {
        /// <summary>
        /// Returns null when it stops early or when every step ends without a message, and
        /// otherwise returns the message. It splits the stored "sheet!cell" position, queues a
        /// batch for that spot and waits for it, then queues the function's own instructions. If
        /// nothing produced a message, it shows a selection dialog, acts on the choice, may record
        /// the batches, and updates. The early returns skip the final reset and Clear.
        /// </summary>
        public async Task<string> keepAeLastWorkSheetPositionAsync(string functionName, CancellationTokenSource cts)
        {
            // A token that is already cancelled returns null before the queue or view is touched,
            // the same result as having no stored position.
            if (cts.IsCancellationRequested)
            {
                return null;
            }
            string message = null;
            // The stored position must contain '!' as the sheet/cell separator, for example
            // "Data!B3"; an empty value or one without '!' returns null.
            if (string.IsNullOrEmpty(aeExcelInfo.lastWorksheetPosition) || !aeExcelInfo.lastWorksheetPosition.Contains(Char.ToString('!')))
            {
                return null;
            }
            try
            {
                // These three batches are the ones collected in this order for recording when the
                // timeout choice is made.
                List<string> lastWorksheetManualSelection = new List<string>();
                List<string> lastWorksheetManualSelectionAE = new List<string>();
                List<string> lastWorksheetManualSelections = new List<string>();
                // Clear is called here and again after the try block, so the queued work runs
                // between the two calls.
                Clear();
                // Both parts split at the first '!': "Data!B3" gives worksheetName "Data" and
                // topleftcell "B3", while "A!B!C" gives "A" and "B!C".
                string worksheetName = aeExcelInfo.lastWorksheetPosition.Substring(0, aeExcelInfo.lastWorksheetPosition.IndexOf(Char.ToString('!')));
                string topleftcell = aeExcelInfo.lastWorksheetPosition.Substring(aeExcelInfo.lastWorksheetPosition.IndexOf(Char.ToString('!')) + 1);
                // dataKey is the key later used to record instructions and save the last position;
                // some dialog branches replace it.
                string dataKey = worksheetName + aeCore.text[186] + topleftcell;
                lastWorksheetManualSelectionAE.Add(aeCore.text[322] + worksheetName);
                lastWorksheetManualSelectionAE.Add("set worksheet=" + worksheetName);
                lastWorksheetManualSelectionAE.Add("set topleftcell=" + topleftcell);
                lastWorksheetManualSelectionAE.Add(aeCore.text[323]);
                // The batch is appended before queueProcessMode is set, and waitForResponse gets
                // its index as Count - 1; with two batches already queued, the new one is index 2.
                inBoundQueue.Add(lastWorksheetManualSelectionAE);
                queueProcessMode = true;
                message = await waitForResponse((inBoundQueue.Count - 1), cts);
                // An empty reply after cancellation becomes text[47], so the non-empty check below
                // skips the dialog.
                if (string.IsNullOrEmpty(message) && cts.IsCancellationRequested)
                {
                    message = aeCore.text[47];
                }
                // The function's instructions are fetched only if the first batch returned no
                // message.
                if (string.IsNullOrEmpty(message))
                {
                    aeCore.statusLog.Post(aeCore.text[324] + functionName);
                    lastWorksheetManualSelection = await GetFunctionInstructionsAsync(functionName, null, cts);
                    // A null or empty instruction list is reported as text[47] and nothing more is
                    // queued.
                    if (lastWorksheetManualSelection == null || lastWorksheetManualSelection.Count <= 0)
                    {
                        message = aeCore.text[47];
                    }
                    else
                    {
                        string firstInstruction = lastWorksheetManualSelection[0];
                        if (!string.IsNullOrEmpty(firstInstruction))
                        {
                            // A lone instruction starting with '!' is used as the message itself
                            // and not queued. The list is emptied, so any later recording gets an
                            // empty second batch.
                            if (firstInstruction.StartsWith(Char.ToString('!')) && lastWorksheetManualSelection.Count == 1)
                            {
                                message = firstInstruction;
                                lastWorksheetManualSelection.Clear();
                            }
                            else
                            {
                                inBoundQueue.Add(lastWorksheetManualSelection);
                                queueProcessMode = true;
                                message = await waitForResponse((inBoundQueue.Count - 1), cts);
                                if (string.IsNullOrEmpty(message) && cts.IsCancellationRequested)
                                {
                                    message = aeCore.text[47];
                                }
                            }
                        }
                    }
                }
                // Any non-empty message is posted and ends the work here; an empty one means both
                // batches succeeded and the dialog follows.
                if (!string.IsNullOrEmpty(message))
                {
                    aeCore.statusLog.Post(message);
                }
                else
                {
                    await PrepareSelectionAsync(cts);
                    string contentDataManualSelection = null;
                    string expectedAnswerDataManualSelection = null;
                    bool timeOutForcedManual = false;
                    var lastWorksheetSelection = new List<string>();
                    // The dialog starts from an empty list, and its result drives the rest of this
                    // method.
                    lastWorksheetSelection = await ShowSelectionDialogAsync(aeCore.text[325], lastWorksheetSelection, 800, 380, cts);
                    // A single entry starting with '!' only resets the view, skipping parsing,
                    // recording and UpdateAsync.
                    if (lastWorksheetSelection.Count == 1 && lastWorksheetSelection[0].StartsWith('!'))
                    {
                        await ResetViewAsync(cts);
                    }
                    else
                    {
                        // Entries are matched by prefix, ignoring case, and the value is the text
                        // after the first '='. If there is no '=', IndexOf gives -1, so
                        // Substring(0) keeps the whole entry.
                        foreach (string value in lastWorksheetSelection)
                        {
                            if (!string.IsNullOrEmpty(value))
                            {
                                if (value.StartsWith(aeCore.text[326], StringComparison.OrdinalIgnoreCase))
                                {
                                    contentDataManualSelection = value.Substring(value.IndexOf('=') + 1);
                                }
                                else if (value.StartsWith(aeCore.text[327], StringComparison.OrdinalIgnoreCase))
                                {
                                    expectedAnswerDataManualSelection = value.Substring(value.IndexOf('=') + 1);
                                    // An expected-answer value without '!' cannot be split into
                                    // sheet and cell, so it is dropped to null.
                                    if (string.IsNullOrEmpty(expectedAnswerDataManualSelection) || !expectedAnswerDataManualSelection.Contains('!'))
                                    {
                                        expectedAnswerDataManualSelection = null;
                                    }
                                }
                                else if (value.StartsWith(aeCore.text[328], StringComparison.OrdinalIgnoreCase))
                                {
                                    // Only the presence of this entry matters; its value is not
                                    // read.
                                    timeOutForcedManual = true;
                                }
                            }
                        }
                        // The choice is compared by exact, case-sensitive equality, unlike the
                        // prefix matching above, and at most one branch runs.
                        if (contentDataManualSelection == aeCore.text[329])
                        {
                            lastWorksheetManualSelections.Add(aeCore.text[330] + worksheetName);
                            lastWorksheetManualSelections.Add("set worksheet=" + worksheetName);
                            lastWorksheetManualSelections.Add("set topleftcell=" + topleftcell);
                            lastWorksheetManualSelections.Add(aeCore.text[331]);
                            lastWorksheetManualSelections.Add(aeCore.text[332]);
                            inBoundQueue.Add(lastWorksheetManualSelections);
                            queueProcessMode = true;
                            message = await waitForResponse((inBoundQueue.Count - 1), cts);
                            if (string.IsNullOrEmpty(message) && cts.IsCancellationRequested)
                            {
                                message = aeCore.text[47];
                            }
                        }
                        else if (contentDataManualSelection == aeCore.text[333])
                        {
                            // Existing sheet names are lowercased, so the clash check ignores
                            // case.
                            List<string> selectedWorksheetList = [];
                            foreach (string workSheet in aeExcelInfo.worksheets)
                            {
                                selectedWorksheetList.Add(workSheet.ToLower());
                            }
                            string userPicked;
                            userPicked = functionName;
                            // The function name is cut at the first text[282], then truncated to
                            // 25 characters to form the new sheet's base name.
                            if (userPicked.Contains(aeCore.text[282]))
                            {
                                userPicked = userPicked.Substring(0, userPicked.IndexOf(aeCore.text[282]));
                            }
                            if (userPicked.Length > 25)
                            {
                                userPicked = userPicked.Substring(0, 25);
                            }
                            // If "report" is taken, it tries "report" + text[224] + "1" +
                            // text[321], then "2", and so on until a name is free. The suffix is
                            // added after truncation, so the final name can exceed 25 characters.
                            if (selectedWorksheetList.Contains(userPicked.ToLower()))
                            {
                                int uniqueExtenstion = 1;
                                while (selectedWorksheetList.Contains((userPicked + aeCore.text[224] + uniqueExtenstion.ToString() + aeCore.text[321]).ToLower()))
                                {
                                    ++uniqueExtenstion;
                                }
                                userPicked += aeCore.text[224] + uniqueExtenstion.ToString() + aeCore.text[321];
                            }
                            // The sheet is created before the batch that points at it is queued.
                            await aeExcelInfo.AddWorksheetAsync(userPicked, cts);
                            lastWorksheetManualSelections.Add(aeCore.text[330] + userPicked);
                            lastWorksheetManualSelections.Add("set worksheet=" + userPicked);
                            lastWorksheetManualSelections.Add("set topleftcell=" + aeCore.text[334]);
                            lastWorksheetManualSelections.Add(aeCore.text[332]);
                            // The record key moves to the new sheet, built with text[291] and not
                            // from a cell.
                            dataKey = userPicked + aeCore.text[291];
                            inBoundQueue.Add(lastWorksheetManualSelections);
                            queueProcessMode = true;
                            message = await waitForResponse((inBoundQueue.Count - 1), cts);
                            if (string.IsNullOrEmpty(message) && cts.IsCancellationRequested)
                            {
                                message = aeCore.text[47];
                            }
                            userPicked = null;
                        }
                        else if (contentDataManualSelection == aeCore.text[335])
                        {
                            // The sheet and cell are split at the first '!', as with the stored
                            // position.
                            string _worksheetName = expectedAnswerDataManualSelection.Substring(0, expectedAnswerDataManualSelection.IndexOf(Char.ToString('!')));
                            string _topleftcell = expectedAnswerDataManualSelection.Substring(expectedAnswerDataManualSelection.IndexOf(Char.ToString('!')) + 1);
                            // Nothing is queued unless the named sheet is in
                            // aeExcelInfo.worksheets, so message stays empty.
                            if (aeExcelInfo.worksheets.Contains(_worksheetName))
                            {
                                lastWorksheetManualSelections.Add(aeCore.text[330] + _worksheetName);
                                lastWorksheetManualSelections.Add("set worksheet=" + _worksheetName);
                                lastWorksheetManualSelections.Add("set topleftcell=" + _topleftcell);
                                lastWorksheetManualSelections.Add(aeCore.text[332]);
                                dataKey = _worksheetName + aeCore.text[186] + _topleftcell;
                                inBoundQueue.Add(lastWorksheetManualSelections);
                                queueProcessMode = true;
                                message = await waitForResponse((inBoundQueue.Count - 1), cts);
                                if (string.IsNullOrEmpty(message) && cts.IsCancellationRequested)
                                {
                                    message = aeCore.text[47];
                                }
                            }
                        }
                        // The three batches are stored under dataKey in order: the position batch,
                        // the function instructions, then the dialog's batch. Reconnecting and
                        // saving the position follow.
                        if (timeOutForcedManual)
                        {
                            List<List<string>> RecordToReXl = new List<List<string>>();
                            RecordToReXl.Add(lastWorksheetManualSelectionAE);
                            RecordToReXl.Add(lastWorksheetManualSelection);
                            RecordToReXl.Add(lastWorksheetManualSelections);
                            await aeExcelInfo.RecordInstructionsAsync(dataKey, RecordToReXl, cts);
                            await aeExcelInfo.ReconnectAsync(cts);
                            SaveLastPosition(dataKey);
                            // Off the main thread, the code first awaits aeCore.mainContext so
                            // that SynchronizeAsync(true) resumes there.
                            if (!aeCore.onMainThread)
                            {
                                await aeCore.mainContext;
                            }
                            await aeExcelInfo.SynchronizeAsync(true, cts);
                        }
                        // UpdateAsync runs after any dialog choice except the '!' result, whether
                        // or not anything was recorded.
                        await aeExcelInfo.UpdateAsync(cts);
                    }
                    contentDataManualSelection = null;
                    expectedAnswerDataManualSelection = null;
                }
                lastWorksheetManualSelection = null;
                lastWorksheetManualSelectionAE = null;
                lastWorksheetManualSelections = null;
                worksheetName = null;
                topleftcell = null;
                dataKey = null;
            }
            catch (Exception ex)
            {
                // Any exception becomes a message starting with '!', like other messages, and is
                // not rethrown.
                message = "!Error " + aeCore.text[336] + ex?.Message;
            }
            // Every path past the two guards, including errors, resets the view and clears. The
            // dialog's '!' path therefore resets twice.
            await ResetViewAsync(cts);
            Clear();
            return message;
        }
    }
}
