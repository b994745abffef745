/*
 * Drives the pane's query actions. Aeeq reacts to a chosen name. For the entry equal to Ae6x1zYy,
 * it asks for a name in a MacroRenameDialog and may store an empty query; every outcome is then
 * passed to Ae8qx5jJ. Ae8b and AexbN83 both run the selection: Ae8b with Debugging off through
 * AeX9v, AexbN83 with Debugging on through AeJ1jy and OutputMessages, and both finish with AeZ.
 * Between awaited steps the methods wait on raldaDex.Ae6k6q7zK whenever raldaDex.Ae8xbQZ is false,
 * and they share SelectedName, StatusText and HistoryInsertIndex.
 */
#pragma warning disable CA2000
#pragma warning disable IL2026
using ExcelDna.Integration;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.WebView.WindowsForms;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PririTia
{
    public partial class WorkbookPane : INotifyPropertyChanged
    {
        /// <summary>
        /// Being async void, nothing can await this method or observe its exceptions, so the whole
        /// body sits in a try with an empty catch; a throw anywhere, including from Ae8qx5jJ, ends
        /// the call silently.
        /// </summary>
        async void Aeeq(string Ae2qs5kk)
        {
            try
            {
                // Polls every millisecond until Ae5vj1jK.Aexgq6y turns false; while it stays true,
                // nothing below runs.
                while (Ae5vj1jK.Aexgq6y)
                    await Task.Delay(1);

        		// The status is cleared before the early return, so even an ignored selection
        		// wipes the previous message.
        		ShowStatus(null);

                // Nothing to run when there is no selection or CurrentMacroName is selected.
                if (SelectedName == null || SelectedName == CurrentMacroName)
                    return;

                // Kept in a local because the value finally passed to Ae8qx5jJ can differ from
                // SelectedName.
                string Ae6qJB =
                    SelectedName;

                StepSettings
                    .Clear();

                AejGKK();

                // Only the entry equal to Ae6x1zYy opens the naming flow; any other name goes to
                // AeJ3y3jJ prefixed by raldaDex.g[118] and is passed on unchanged.
                if (Ae6qJB == Ae6x1zYy)
                {
                    Ae5vj1jK
                        .AeJ3y3jJ(raldaDex.g[115]);

                    // With the token already cancelled, no dialog appears and Ae6qJB keeps the
                    // Ae6x1zYy value for Ae8qx5jJ.
                    if (!raldaDex.Ae5vj1jK.AekzwG.IsCancellationRequested)
                    {
                        // Exceptions from the awaits, the dialog or the save are swallowed,
                        // leaving Ae6qJB at whatever it held when the throw happened; the code
                        // after this block still uses it.
                        try
                        {
                            using
                            (
                                CancelScope
                                    AezyjB = new
                                (
                                    Ae5vj1jK
                                        .AekzwG
                                )
                            )
                            {
                                await AeqbbK
                                (
                                    AezyjB
                                        .AebQxk
                                );

                                string
                                    AeVqKk8 = null;

                                MacroRenameDialog
                                    Ae4qNK = new
                                    (
                                        null
                                    );

                                Ae4qNK
                                .ShowDialog();

                                // Any dialog result other than OK selects CurrentMacroName.
                                if (Ae4qNK.DialogResult == DialogResult.OK)
                                {
                                    AeVqKk8 =
                                        Ae4qNK
                                            .MacroName();

                                    // A blank name falls back to Ae7jb3gq.CurrentCellKey, so
                                    // pressing OK with nothing entered still yields a name to
                                    // check and save.
                                    if (string.IsNullOrEmpty(AeVqKk8))
                                        AeVqKk8 =
                                            Ae7jb3gq
                                                .CurrentCellKey;

                                    // When HasMacroColumn accepts the name, nothing is created and the
                                    // selection goes to CurrentMacroName.
                                    if (Ae7jb3gq.HasMacroColumn(AeVqKk8))
                                    {
                                        Ae5vj1jK
                                            .Ae6jWK6x
                                                (
                                                    raldaDex.g[116],
                                                    raldaDex.g[117]
                                                );

                                        Ae6qJB =
                                            CurrentMacroName;
                                    }

                                    else
                                    {
                                        // The new query is saved with no rows, and ReloadMacrosAsync runs
                                        // before it becomes the selection.
                                        await
                                            Ae7jb3gq
                                                .AeQ5jK8g
                                                (
                                                    AeVqKk8,
                                                    new List<List<string>>(),
                                                    AezyjB
                                                        .AebQxk
                                                );

                                        await
                                            Ae7jb3gq
                                            .ReloadMacrosAsync
                                            (
                                                AezyjB
                                                    .AebQxk
                                            );

                                        Ae6qJB =
                                            AeVqKk8;
                                    }
                                }

                                else
                                    Ae6qJB =
                                        CurrentMacroName;

                                AeVqKk8 =
                                    null;
                            }
                        }

                        catch { }
                    }
                }
                else
                    Ae5vj1jK
                        .AeJ3y3jJ(raldaDex.g[118] + Ae6qJB);

                // The readiness gate runs on both branches, so Ae8qx5jJ is called only once
                // raldaDex.Ae8xbQZ is true or Ae6k6q7zK has completed.
                if (!raldaDex.Ae8xbQZ)
                    await raldaDex.Ae6k6q7zK;
                   
				Ae8qx5jJ(Ae6qJB);
                Ae6qJB = null;
            }
            catch { }
        }

        /// <summary>
        /// Returns at once on a cancelled source, or shows raldaDex.g[147] when SelectedName is
        /// null or empty; otherwise it clears Debugging and the status before running.
        /// </summary>
        async Task Ae8b(CancellationTokenSource cts)
        {
            if (cts.IsCancellationRequested)
                return;

            if (raldaDex.Ae8xbQZ == false)
                await raldaDex.Ae6k6q7zK;

	        if
	        (
				string.IsNullOrEmpty(SelectedName)
			)
			{
				ShowStatus(raldaDex.g[147]);
				return;
			}
					
			Debugging = false;
			ShowStatus(string.Empty);

            // The index list from Ae0qQ goes to AeX9v; its result becomes the status only when
            // non-empty, so a null or empty result leaves the blank status set above.
            List<int>
                AeB6rmc = Ae0qQ();

            string
                Ae7syClu = await AeX9v(AeB6rmc, cts);

            if (raldaDex.Ae8xbQZ == false)
                await raldaDex.Ae6k6q7zK;

            HistoryInsertIndex = -1;

            if (!string.IsNullOrEmpty(Ae7syClu))
                ShowStatus(Ae7syClu);

            // A fixed 45 ms pause separates showing the result from AeqbbK, which reuses the same
            // token source.
            await Task.Delay(45);

            await AeqbbK(cts);

            if (raldaDex.Ae8xbQZ == false)
                await raldaDex.Ae6k6q7zK;

            AeZ();
        }

		/// <summary>
		/// Cancellation returns the caller's list as given, which may be null; otherwise the result
		/// comes from the five-argument overload or is a one-entry error list.
		/// </summary>
		public async Task
        <
            List<string>
        >

		    
            OpenPageAsync

            (
                string AeVw0w3g,
		        List<string> Ae8kg5g5y,
		        CancellationTokenSource cts
	        )
		{
		    if(cts.IsCancellationRequested == true)
			    return
                    Ae8kg5g5y;

		    if(raldaDex.Ae8xbQZ == false)
			    await raldaDex.Ae6k6q7zK;
			
		    if(Ae8kg5g5y == null)
			    Ae8kg5g5y = new List<string>();
				
		    List<string> 
				AeVqJD = 
					new List<string>();
			
		    try
            {
                // The target is raldaDex.g[357] followed by the lowercased argument; a null
                // argument makes ToLower throw inside this try, so it comes back as an error
                // entry.
                AeVqJD =
                    await OpenPageAsync
                    (
                        string.Concat(raldaDex.g[357], AeVw0w3g.ToLower()),
                        Ae8kg5g5y,    
                        700d,
                        800d,
                        cts
                    );
            }
		    catch (Exception ex)
            {
                string err;

                raldaDex.Ae1qBky(
                    raldaDex.g[358],
                    ex);

                // The single entry starts with "!Error ", the same '!' prefix AexbN83 tests on
                // StatusText.
                err = string.Concat("!Error ", raldaDex.g[359], ex?.Message);

                AeVqJD
                    .Add
                        (
                            err
                        );
		    }
				
			return
                AeVqJD;
		}
		
		#region Ae8xbxY
		
		/// <summary>
		/// Cancellation or a missing SelectedName ends the call before Debugging is set and before
		/// the try, so the finally with Ae0qYBb and AeZ runs only for calls past these checks.
		/// </summary>
		private async Task 
		   				   AexbN83(CancellationTokenSource cts)
		{  
		    if(cts.IsCancellationRequested)
			    return;

		    if (string.IsNullOrEmpty(SelectedName))
		    {
				ShowStatus(raldaDex.g[147]);
			    return;
		    }
				
		    Debugging = true;
				
	        await Task.Delay(45);
				
		    if (raldaDex.Ae8xbQZ == false)
			    await raldaDex.Ae6k6q7zK;

		    // The '!' test reads StatusText before ShowStatus(AevvZq) replaces it, so it sees the
		    // previous run's message.
		    try
		    {
			// A leading '!' on StatusText resets HistoryInsertIndex to -1.
			if (!string.IsNullOrEmpty(StatusText) &&
			    StatusText.StartsWith(char.ToString('!')))
				HistoryInsertIndex = -1;

			ShowStatus(AevvZq);

			if(raldaDex.Ae8xbQZ == false)
				await raldaDex.Ae6k6q7zK;

			// Example: if the last run left StatusText as "!Error …", HistoryInsertIndex is now
			// -1; if Ae2y also returns -1, AeJ1jy receives -1.
			int Aegs3wE = Ae2y();

			// -1 from Ae2y means use HistoryInsertIndex instead.
			if (Aegs3wE == -1)
				Aegs3wE = HistoryInsertIndex;

			await Task.Delay(45);

			string Ae9k8 = null;

			// A throw from AeJ1jy leaves Ae9k8 null, which then shows raldaDex.g[109]; a
			// cancellation seen afterwards replaces any result with g[48].
			try
            {
                Ae9k8 = await
                        AeJ1jy
                            (
                                Aegs3wE,
                                cts
                            );

                if (cts.IsCancellationRequested)
                    Ae9k8 = raldaDex.g[48];
            }

			catch { }

			if (string.IsNullOrEmpty(Ae9k8))
				ShowStatus(raldaDex.g[109]);
			else
				ShowStatus(Ae9k8);

			if (raldaDex.Ae8xbQZ == false)
				await raldaDex.Ae6k6q7zK;

            Aej();
            // A non-empty result joins OutputMessages, the whole list goes to Ae3qwV7k as an array
            // under g[148], and it is then cleared, so messages do not carry over to the next run.
            if (!string.IsNullOrEmpty(Ae9k8))
                OutputMessages
                    .Add
                        (
                            Ae9k8
                        );

            raldaDex.Ae3qwV7k
				(
					raldaDex.g[148],
					OutputMessages?.ToArray()
				);

			OutputMessages
                .Clear();

			Ae9k8 = null;
		    }

		    finally
		    {
			// These steps run whether or not the body threw; an exception from the body still
			// reaches the caller after them.
			await
                 raldaDex
	                .Ae0qYBb();
				
		    if(raldaDex.Ae8xbQZ == false)
				await raldaDex.Ae6k6q7zK;

            AeZ();
		    }
	    }
		
		#endregion		
	}
}
