/*
 * Dispatches a string tag from a UI event to one of several actions and sends a list of questions
 * one by one, collecting the answers. In both methods, raldaDex.Ae6xGGQ is awaited whenever
 * raldaDex.Ae2x1vZW is false. Tag raldaDex.g[118] has its own path: it toggles Aek6g3w when
 * Ae6y1z8y holds an index, calls AeQZ, then resets Ae6y1z8y and Aek3xQ9w and awaits Aeq9bQ1g.
 * Other tags are ignored while Aevz9y3g.AexwZ9b is true. Otherwise each runs its action inside a
 * disposable AeKXjY session built from Aevz9y3g.Ae3x1g3y9k.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using PririTia.Ux;

namespace PririTia
{
    public partial class AeKyQV : INotifyPropertyChanged
    {
        #region Events

        /// <summary>
        /// A tag that is not a string does nothing. Each matched tag first passes its paired entry
        /// of raldaDex.g to Aevz9y3g.AeJbV8q before its action runs. For example, tag g[120] goes
        /// with g[121] and tag g[122] with g[123].
        /// </summary>
        private async Task AeK8b2Q_KeyDown(object tag)
        {
            if (tag is string)
            {
                string buttonTag = (string)tag;
                if (buttonTag.Equals(raldaDex.g[118]))
                {
                    this.Aevz9y3g.AeJbV8q(raldaDex.g[119]);
                    // prepare UI pane but do not display yet.
                    this.Aevz9y3g.AeJ6bYV();
                    // Waits 100 ms after AeJ6bYV, so the toggle and AeQZ run only after that
                    // pause.
                    await Task.Delay(100);
                    try
                    {
                        // A value above -1 means an index is set; Aek6g3w then toggles between
                        // empty and raldaDex.g[48].
                        if (this.Ae6y1z8y > -1)
                        {
                            // If Ae1xv1y already holds g[48], it is set to empty. Any other value,
                            // empty included, sets it to g[48].
                            if (this.Ae1xv1y == raldaDex.g[48])
                            {
                                this.Aek6g3w(string.Empty);
                            }
                            else
                            {
                                this.Aek6g3w(raldaDex.g[48]);
                            }
                        }
                        // workaround to avoid blank window issue in Workbench after closing pane
                        if (!raldaDex.Ae2x1vZW)
                        {
                            await raldaDex.Ae6xGGQ;
                        }
                        this.AeQZ();
                    }
                    catch
                    {
                        //Purposely suppress crashing AE on any unexpected problems
                    }
                    finally
                    {
                        // This block runs even when the toggle or AeQZ throws. Ae6y1z8y therefore
                        // goes back to -1, meaning no index, and Aek3xQ9w goes back to false
                        // before Aeq9bQ1g is awaited.
                        this.Ae6y1z8y = -1;
                        this.Aek3xQ9w = false;
                        await this.Aeq9bQ1g(this.Aevz9y3g.Ae3x1g3y9k);
                    }
                    return;
                }
                else if (this.Aevz9y3g.AexwZ9b)
                {
                    // While AexwZ9b is true, every tag except g[118] returns here without creating
                    // a session.
                    return;
                }

                try
                {
                    // The session is disposed when the matched action finishes or throws. A tag
                    // that matches none of the branches still creates the session and disposes it.
                    using (AeKXjY session = new AeKXjY(this.Aevz9y3g.Ae3x1g3y9k))
                    {
                        if (buttonTag.Equals(raldaDex.g[120]))
                        {
                            this.Aevz9y3g.AeJbV8q(raldaDex.g[121]);
                            await this.AeQkk(session.AeVGwy);
                        }
                        else if (buttonTag.Equals(raldaDex.g[122]))
                        {
                            this.Aevz9y3g.AeJbV8q(raldaDex.g[123]);
                            await this.AeQQy(session.AeVGwy);
                        }
                        else if (buttonTag.Equals(raldaDex.g[124]))
                        {
                            this.Aevz9y3g.AeJbV8q(raldaDex.g[125]);
                            await this.Aeqqw(session.AeVGwy);
                        }
                        else if (buttonTag.Equals(raldaDex.g[126]))
                        {
                            this.Aevz9y3g.AeJbV8q(raldaDex.g[127]);
                            await this.Ae4q8qb(session.AeVGwy);
                        }
                        else if (buttonTag.Equals(raldaDex.g[128]))
                        {
                            this.Aevz9y3g.AeJbV8q(raldaDex.g[129]);
                            await this.AeYK(session.AeVGwy);
                        }
                        else if (buttonTag.Equals(raldaDex.g[130]))
                        {
                            this.Aevz9y3g.AeJbV8q(raldaDex.g[131]);
                            await this.AeYX(session.AeVGwy);
                        }
                        else if (buttonTag.Equals(raldaDex.g[132]))
                        {
                            this.Aevz9y3g.AeJbV8q(raldaDex.g[133]);
                            await this.Aewg(session.AeVGwy);
                        }
                        else if (buttonTag.Equals(raldaDex.g[134]))
                        {
                            this.Aevz9y3g.AeJbV8q(raldaDex.g[135]);
                            await this.AevV(session.AeVGwy);
                        }
                        else if (buttonTag.Equals(raldaDex.g[136]))
                        {
                            this.Aevz9y3g.AeJbV8q(raldaDex.g[137]);
                            await this.AeVB(session.AeVGwy);
                        }
                        else if (buttonTag.Equals(raldaDex.g[138]))
                        {
                            this.Aevz9y3g.AeJbV8q(raldaDex.g[139]);
                            await this.AeX7w(session.AeVGwy);
                        }
                        else if (buttonTag.Equals(raldaDex.g[140]))
                        {
                            this.Aevz9y3g.AeJbV8q(raldaDex.g[141]);
                            await this.AevK(session.AeVGwy);
                        }
                        else if (buttonTag.Equals(raldaDex.g[142]))
                        {
                            this.Aevz9y3g.AeJbV8q(raldaDex.g[143]);
                            await this.Aekv(session.AeVGwy);
                        }
                    }
                }
                catch { }
                // workaround to avoid blank window issue in Workbench after closing pane
                if (!raldaDex.Ae2x1vZW)
                {
                    // Because the catch above swallows failures, this wait also runs after an
                    // action has thrown.
                    await raldaDex.Ae6xGGQ;
                }
            }
        }

        #endregion Events

        #region Functions

        /// <summary>
        /// Returns the joined question and answer text. It returns null when cts is already
        /// cancelled on entry, or when no question produced a usable answer. When askAll is false,
        /// it stops at the first usable answer.
        /// </summary>
        private async Task<string?> Ae4y4bY(CancellationTokenSource? cts, bool askAll)
        {
            if (cts != null && cts.IsCancellationRequested) { return null; }

            // workaround to avoid blank window issue in Workbench after closing pane
            if (!raldaDex.Ae2x1vZW)
            {
                await raldaDex.Ae6xGGQ;
            }

            List<string?> messageBlocks = this.Ae2jBjj.Ae2qq1xY();  // All questions
            string? answers = null;

            // Send all questions, one by one in order
            foreach (string? question in messageBlocks)
            {
                // skip empty questions and items with tag, or skip some processing steps for non-AI steps
                if (!string.IsNullOrEmpty(question) && !question.StartsWith(raldaDex.g[180]))
                {
                    // Clear and AeQJy5w load the question before the one-argument Ae4y4bY overload
                    // is awaited for its answer.
                    Clear();
                    AeQJy5w(question);

                    string? answer = await this.Ae4y4bY(cts);
                    // After cancellation, an empty answer is replaced by g[48] so that it is still
                    // recorded. An answer that starts with g[107] is then dropped.
                    if (cts != null && cts.IsCancellationRequested && string.IsNullOrEmpty(answer)) { answer = raldaDex.g[48]; }
                    if (!string.IsNullOrEmpty(answer) && answer.StartsWith(raldaDex.g[107])) { answer = null; }
                    if (!string.IsNullOrEmpty(answer))
                    {
                        // For example, two answered questions Q1 and Q2 produce "!Q1", g[468], A1,
                        // then a newline, then "!Q2", g[468], A2.
                        if (!string.IsNullOrEmpty(answers)) { answers += Environment.NewLine; }
                        answers += $"!{question}{raldaDex.g[468]}{answer}"; // Prefix previous question with "!" followed by newline and answer
                        if (!askAll) { break; } // Stop after the first answer unless all questions are to be asked.
                    }
                }
                // The 50 ms pause follows every item, including skipped questions, but is not
                // reached after the break.
                await Task.Delay(50);
            }
            // When nothing was collected, g[109] is passed to AeQXz6b, yet the method still
            // returns null.
            AeQXz6b(answers ?? raldaDex.g[109]); // Turn off listening for extra received data. Force recalculation.
            return answers;
        }

        #endregion Functions
    }
}
