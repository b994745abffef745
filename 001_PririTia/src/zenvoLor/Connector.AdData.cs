/*
 * Downloads ad-level insights, ad accounts, campaigns, ad sets, ads and page names from the HTTP
 * API rooted at Connector.ApiBaseUrl, and turns the JSON replies into dictionaries, lists and
 * model objects. Each download follows the same loop: wait on acquireConnectionSemaphore, GET the
 * current URL with the user's authorization token, decode the body with aeJSON, read its "data"
 * array, then cut the next-page URL out of the raw reply text and repeat until no "next" key
 * remains. getAdAccountData fills Ae1jBW3v, and acquireChildLookupData only attaches campaigns, ad
 * sets and ads to accounts already stored there, so it must run after getAdAccountData.
 * compareValues and the Get_/Check_ helpers are small pure functions that order pairs by value and
 * turn a "filter~value" string into a comparison fragment.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace PririTia.zenvoLor
{
	internal partial class Connector
	{
        /// <summary>
        /// getAdData passes this instance field by ref to getResourceForSubresource and never
        /// resets it, so a value set during one page carries over to later pages and later calls.
        /// </summary>
        private bool numericFormats = false;

		//start of functions

        internal async Task<Dictionary<string, Dictionary<string, string>>> getAdData(string User, string GameDataProvider, CancellationTokenSource cts)
		{
			//primary data download

			Dictionary<string, Dictionary<string, string>> resultData = new Dictionary<string, Dictionary<string, string>>();

			// Any exception outside the per-page parse lands in the outer catch, which returns the
			// rows already gathered.
			try
			{
				// For example, GameDataProvider "123" gives ApiBaseUrl + "123/insights?level=ad"
				// as the first page URL.
				StringBuilder sb = new StringBuilder(Connector.ApiBaseUrl + GameDataProvider + "/insights");

				//finish building the uri

				sb.Append("?level=ad");
				

				string tempOut;

				// These three maps are keyed by column index: indexMapNames gives the column name,
				// and the other two hold one value per row for string columns and numeric columns,
				// read below as [column][row].
				Dictionary<int, List<string>> dataStringOutput = new Dictionary<int, List<string>>();
                Dictionary<int, List<double?>> dataDoubleOutput = new Dictionary<int, List<double?>>();
				Dictionary<int, string> indexMapNames = new Dictionary<int, string>();

				// The token is fetched once and reused for every page request.
				string authorization = aeConnectors.getAuthorizationToken(User);

                int pageCount = 0;

                // sb is emptied after each page and refilled only when the reply names a next
                // page, so an empty builder ends the loop.
                while (sb.Length > 0)
				{
                    object o;

                    // The semaphore is awaited before every request. The page counter is appended
                    // to the string argument of fileDownload so each page passes a distinct value.
                    await acquireConnectionSemaphore();

					//download code goes here

					tempOut = await raldaDex.fileDownload("GET", sb.ToString(), authorization, null, "application/json", null, false, 100, "aqFBAaCDR" + pageCount.ToString(), cts).ConfigureAwait(false);

					// An empty reply, or one starting with "!", counts as a failed download: the
					// reply text is shown and the ads mapped from earlier pages are returned.
					if (string.IsNullOrEmpty(tempOut) || tempOut.StartsWith("!"))
					{
						raldaDex.instance.msgBox(tempOut);
						return resultData;
					}


					o = aeJSON.JsonDecode(tempOut);

					// Only a decoded JSON object is parsed. Any other result skips straight to the
					// pagination check.
					if (o.GetType() == typeof(aeJsonObject<string, object>))
					{
						try
						{


                            // The column maps are rebuilt for every page so indexes from the
                            // previous page cannot mix with this one. Only resultData accumulates
                            // across pages.
                            dataStringOutput = new Dictionary<int, List<string>>();
                            dataDoubleOutput = new Dictionary<int, List<double?>>();
                            indexMapNames = new Dictionary<int, string>();

                            aeJsonObject<string, object> d = (aeJsonObject<string, object>)o;

							ArrayList ar = new ArrayList();

							if (d.ContainsKey("data"))
							{
								// When the reply has no "data" key, ar stays empty and the page
								// adds nothing.
								ar = (ArrayList)d["data"];
							}

							foreach (object item in ar)
							{

								Dictionary<int, object> thisOut = new Dictionary<int, object>();

								// getResourceForSubresource receives every output map by ref and
								// fills the column names and values for this item.
								getResourceForSubresource(item, ref thisOut, ref indexMapNames, ref numericFormats, ref dataStringOutput, ref dataDoubleOutput, raldaDex.stringTable[325], false, false);
							}

							// -1 means no string column named "id" was found on this page.
							int adIDIndex = -1;

							//load adID

							for (int i=0; i<indexMapNames.Count; i++)
							{
								// The id column must be a string column. A numeric column named
								// "id" is not used as the key.
								if (dataStringOutput.ContainsKey(i) && indexMapNames[i] == "id")
								{
									adIDIndex = i;
									break;
								}
							}

							// Without an id column, none of this page's rows reach resultData.
							if (adIDIndex > -1)
							{
								for (int i=0;i<dataStringOutput[adIDIndex].Count; i++)
								{
									//we have a result, let's map it

									Dictionary<string, string> mappedAdOutput = new Dictionary<string, string>();

									// Each row takes only the string columns. For example, columns
									// {0:"id", 1:"name", 2:"spend"}, with 2 held only as a number,
									// give {"id":…, "name":…} for that row.
									for (int j=0; j<indexMapNames.Count; j++)
									{
										if (dataStringOutput.ContainsKey(j))
										{
											mappedAdOutput.Add(indexMapNames[j], dataStringOutput[j][i]);
										}
									}

									// When the same ad id appears again, on this page or a later
									// one, the first mapping is kept and the later one is dropped.
									if (!resultData.ContainsKey(dataStringOutput[adIDIndex][i]))
									{
										resultData.Add(dataStringOutput[adIDIndex][i], mappedAdOutput);
									}
								}
							}

							// end of new mapping code
						}
						catch
						{

						}

					}

					//check for next

					sb = new StringBuilder("");

                    // The next URL is cut from the raw text rather than the decoded object. For a
                    // reply ending in "paging":{…,"next":"https:\/\/h\/x?after=A"}, skipping
                    // "paging" (8 chars) and then "next" (6 chars) reaches the value, whose
                    // opening quote is then passed.
                    if (tempOut.Contains("\"next\""))
                    {
                        //turn this into a stringbuilder
                        //we hack our way in here!

                        int locationOfPagination = tempOut.LastIndexOf("\"paging\"") + 8;

                        // This searches for "next" only after the last "paging" key, so a "next"
                        // earlier in the data is not picked up here.
                        locationOfPagination = tempOut.IndexOf("\"next\"", locationOfPagination) + 6;

                        // The +1 steps past the opening quote, so locationOfPagination is the
                        // first character of the URL.
                        locationOfPagination = tempOut.IndexOf('"', locationOfPagination) + 1;

                        // This is a length, not an end index: the distance from the URL start to
                        // its closing quote.
                        int locationOfPaginationEnd = tempOut.IndexOf('"', locationOfPagination) - locationOfPagination;

                        // The constructor copies just that substring. The Replace turns
                        // JSON-escaped "\/" back into "/".
                        string builder = (new StringBuilder(tempOut, locationOfPagination, locationOfPaginationEnd, locationOfPaginationEnd)).ToString().Replace("\\/", "/");

                        raldaDex.UrlDecode(builder);

                        builder = System.Text.RegularExpressions.Regex.Unescape(builder);

                        builder = raldaDex.UrlDecode(builder);

                        // Refilling sb is what keeps the while loop running for one more page.
                        sb = new StringBuilder(builder);

                        pageCount++;

                    }
                }

            }
			catch
			{
				// Returns whatever ads were mapped before the exception.
				return resultData;
			}

			return resultData;
        }

		/// <summary>
		/// Reloads Ae1jBW3v with every ad account, keyed by id, across all pages. Returns the
		/// accounts as "name" + freshSortDelimiter + "id" strings in sorted order.
		/// </summary>
		internal async Task<List<string>> getAdAccountData(string User, CancellationTokenSource cts)
		{
			//primary data download

			List<string> output = new List<string>();

			// Clearing first means only accounts from this run remain. acquireChildLookupData
			// later searches this dictionary.
			Ae1jBW3v.Clear();

			try
			{

                StringBuilder sb = new StringBuilder(Connector.ApiBaseUrl + "me/adaccounts");

				string authorization = aeConnectors.getAuthorizationToken(User);

				while (sb.Length > 0)
				{
                    await acquireConnectionSemaphore();

                    //download code goes here

					string tempOut = await raldaDex.fileDownload("GET", sb.ToString(), authorization, null, "application/json", null, false, 100, "aqFBAaacAADR", cts).ConfigureAwait(false);


					// output is filled only after the loop, so a failed page returns an empty list
					// while any accounts already read stay in Ae1jBW3v.
					if (string.IsNullOrEmpty(tempOut) || tempOut.StartsWith("!"))
					{
						return output;
					}

					object o = aeJSON.JsonDecode(tempOut);

					if (o.GetType() == typeof(aeJsonObject<string, object>))
					{
						try
						{
							aeJsonObject<string, object> d = (aeJsonObject<string, object>)o;

							// A "data" value that is not an ArrayList is ignored and the page
							// contributes nothing.
							if (d.ContainsKey("data") && d["data"].GetType() == typeof(ArrayList))
							{
								ArrayList a = (ArrayList)d["data"];

								for (int i = a.Count, j = 0; j < i; j++)
								{
									if (a[j] != null && a[j].GetType() == typeof(aeJsonObject<string, object>))
									{
										aeJsonObject<string, object> af_acct = (aeJsonObject<string, object>)a[j];

										// Entries without an "id" are skipped, since id is the
										// dictionary key.
										if (af_acct != null && af_acct.ContainsKey("id"))
										{
											//we have a result

											zenvoLor.Ad thisAd = new zenvoLor.Ad();

											thisAd.id = (string)af_acct["id"];

											if (af_acct.ContainsKey("name"))
											{
												thisAd.name = (string)af_acct["name"];
											}
											else
											{
												thisAd.name = string.Empty;
											}

											if (af_acct.ContainsKey("account_status"))
											{
												// account_status is read with ToString rather than a
												// cast, so a non-string JSON value such as a number
												// is accepted.
												thisAd.accountStatus = af_acct["account_status"].ToString();
											}
											else
											{
												thisAd.accountStatus = string.Empty;
											}

											// A repeated id overwrites the earlier entry, so the
											// last occurrence wins.
											if (Ae1jBW3v.ContainsKey(thisAd.id))
											{
												Ae1jBW3v[thisAd.id] = thisAd;
											}
											else
											{
												Ae1jBW3v.Add(thisAd.id, thisAd);
											}

										}
									}
								}
							}
						}
						catch
						{

						}
					}

					sb = new StringBuilder("");

					// Same next-URL extraction as in getAdData.
					if (tempOut.Contains("\"next\""))
					{
						//turn this into a stringbuilder
						//we hack our way in here!

						int locationOfPagination = tempOut.LastIndexOf("\"paging\"") + 8;

						locationOfPagination = tempOut.IndexOf("\"next\"", locationOfPagination) + 6;

						locationOfPagination = tempOut.IndexOf('"', locationOfPagination) + 1;

						int locationOfPaginationEnd = tempOut.IndexOf('"', locationOfPagination) - locationOfPagination;

						string builder = (new StringBuilder(tempOut, locationOfPagination, locationOfPaginationEnd, locationOfPaginationEnd)).ToString().Replace("\\/", "/");

						raldaDex.UrlDecode(builder);

						builder = System.Text.RegularExpressions.Regex.Unescape(builder);

						builder = raldaDex.UrlDecode(builder);

						sb = new StringBuilder(builder);
					}
					
					// The running count is shown only when another page follows.
					if (sb.Length > 0)
					{

						raldaDex.instance.msgBox("Total Records Found: " + Ae1jBW3v.Count.ToString());
					}

				}

			}
			catch
			{
				
			}

			// Accounts gathered before an exception are still listed, because this runs after the
			// catch.
			foreach (zenvoLor.Ad af in Ae1jBW3v.Values)
			{
				// The name comes first, so the Sort below orders mainly by account name. For
				// example, "Alpha" + delimiter + "act_1" sorts before "Beta" + delimiter +
				// "act_0".
				output.Add(af.name + raldaDex.freshSortDelimiter + af.id);
            }

			//sort list

			output.Sort();

			return output;
		}

		/// <summary>
		/// Finds the account in Ae1jBW3v whose id equals parentID and replaces its campaigns, ad
		/// sets and/or ads lists, depending on dataRequested. Returns false only when a download
		/// fails. A parentID that is empty or not in Ae1jBW3v changes nothing and returns true.
		/// </summary>
		internal async Task<bool> acquireChildLookupData(string User, string parentID, string dataRequested, CancellationTokenSource cts)
		{
			foreach (zenvoLor.Ad af in Ae1jBW3v.Values)
			{
				// An empty parentID matches no account, so no request is made.
				if (!string.IsNullOrEmpty(parentID) && af.id == parentID)
				{
					//acquire and populate correct data
					
					StringBuilder sb;
					string authorization;

					// "on_campaigns_ad" also starts with "on_campaigns_"; it is checked explicitly
					// so it takes the parentID branch below instead of using "ad" as the id. When
					// dataRequested equals stringTable[2502], all three blocks below match and run
					// in turn.
					if (dataRequested.StartsWith("on_campaigns_") || dataRequested == raldaDex.stringTable[2502] || dataRequested == "on_campaigns_ad")
					{
						List<AeCampaign> campaigns = new List<AeCampaign>();

						//getting the full campaign list

						try
						{


							
							raldaDex.instance.msgBox("Fetching Campaign list");



							sb = new StringBuilder(Connector.ApiBaseUrl);

							// For these values the account id is used as the parent. Otherwise the
							// campaigns request appends the id that follows "on_campaigns_".
							if (dataRequested == raldaDex.stringTable[2502] || dataRequested == "on_campaigns_ad")
							{
								sb.Append(parentID);
							}
							else
							{
								// For example, "on_campaigns_456" requests ApiBaseUrl +
								// "456/campaigns?fields=…".
								sb.Append(dataRequested.Substring("on_campaigns_".Length));
							}
							

							// Only id, name, account_id, created_time, updated_time and
							// bid_strategy are read from each entry below.
							sb.Append("/campaigns?fields=id,account_id,created_time,updated_time,bid_strategy,buying_type,configured_status,daily_budget,effective_status,issues_info,name,objective,status");

							authorization = aeConnectors.getAuthorizationToken(User);

							int pageCount = 0;

							while (sb.Length > 0)
							{
                                await acquireConnectionSemaphore();

								//download code goes here

								string tempOut = await raldaDex.fileDownload("GET", sb.ToString(), authorization, null, "application/json", null, false, 100, "aQFBaaZZZ" + pageCount.ToString(), cts).ConfigureAwait(false);

								// Returning here skips the assignment to af.campaigns, so the
								// account keeps its previous list. Later blocks do not run.
								if (string.IsNullOrEmpty(tempOut) || tempOut.StartsWith("!"))
								{
									return false;
								}

								object o = aeJSON.JsonDecode(tempOut);

								if (o.GetType() == typeof(aeJsonObject<string, object>))
								{
									try
									{
										aeJsonObject<string, object> d = (aeJsonObject<string, object>)o;

										if (d.ContainsKey("data") && d["data"].GetType() == typeof(ArrayList))
										{
											ArrayList a = (ArrayList)d["data"];

											for (int i = a.Count, j = 0; j < i; j++)
											{
												if (a[j] != null && a[j].GetType() == typeof(aeJsonObject<string, object>))
												{
													aeJsonObject<string, object> af_campaign = (aeJsonObject<string, object>)a[j];

													if (af_campaign != null)
													{
														AeCampaign thisCampaign = new AeCampaign();

														string fbid = string.Empty;

														// Entries without an "id" are not added.
														if (af_campaign.ContainsKey("id"))
														{
															fbid = (string)af_campaign["id"];

															thisCampaign.id = fbid;

															if (af_campaign.ContainsKey("name"))
															{
																thisCampaign.name = (string)af_campaign["name"];
															}
															else
															{
																thisCampaign.name = string.Empty;
															}

															// accountID is left unset when absent, while the
															// other text fields fall back to string.Empty.
															if (af_campaign.ContainsKey("account_id"))
															{
																thisCampaign.accountID = (string)af_campaign["account_id"];
															}

															if (af_campaign.ContainsKey("created_time"))
															{
																thisCampaign.createdTime = (string)af_campaign["created_time"];
															}
															else
															{
																thisCampaign.createdTime = string.Empty;
															}

															if (af_campaign.ContainsKey("updated_time"))
															{
																thisCampaign.updatedTime = (string)af_campaign["updated_time"];
															}
															else
															{
																thisCampaign.updatedTime = string.Empty;
															}

															if (af_campaign.ContainsKey("bid_strategy"))
															{
																thisCampaign.bidStrategy = (string)af_campaign["bid_strategy"];
															}
															else
															{
																thisCampaign.bidStrategy = string.Empty;
															}


															campaigns.Add(thisCampaign);
														}
													}
												}
											}
										}
									}
									catch
									{

									}
								}

								sb = new StringBuilder("");

                                if (tempOut.Contains("\"next\""))
                                {
                                    //turn this into a stringbuilder
                                    //we hack our way in here!

                                    int locationOfPagination = tempOut.LastIndexOf("\"paging\"") + 8;

                                    locationOfPagination = tempOut.IndexOf("\"next\"", locationOfPagination) + 6;

                                    locationOfPagination = tempOut.IndexOf('"', locationOfPagination) + 1;

                                    int locationOfPaginationEnd = tempOut.IndexOf('"', locationOfPagination) - locationOfPagination;

                                    string builder = (new StringBuilder(tempOut, locationOfPagination, locationOfPaginationEnd, locationOfPaginationEnd)).ToString().Replace("\\/", "/");

                                    raldaDex.UrlDecode(builder);

                                    builder = System.Text.RegularExpressions.Regex.Unescape(builder);

                                    builder = raldaDex.UrlDecode(builder);

                                    sb = new StringBuilder(builder);

                                    pageCount++;
                                }


                                // The progress count is shown only when another page follows.
                                if (sb.Length > 0)
								{

									raldaDex.instance.msgBox("Total Records Found: " + campaigns.Count.ToString());
								}



							}

						}
						catch
						{

						}

						// This also runs after an exception in the try, so the account then gets
						// the campaigns parsed up to that point.
						af.campaigns = campaigns;
                    }

					// Same selection rule as the campaigns block, using the "on_adsets_" prefix.
					if (dataRequested.StartsWith("on_adsets_") || dataRequested == raldaDex.stringTable[2502] || dataRequested == "on_adsets_ad")
					{
						List<AdSet> adSets = new List<AdSet>();

						//getting the full adsets list

						try
						{


							raldaDex.instance.msgBox("Fetching AdSets list");



							sb = new StringBuilder(Connector.ApiBaseUrl);

							if (dataRequested == raldaDex.stringTable[2502] || dataRequested == "on_adsets_ad")
							{
								sb.Append(parentID);
							}
							else
							{
								// For example, "on_adsets_123" appends "123".
								sb.Append(dataRequested.Substring("on_adsets_".Length));
							}


							// Only id, name, account_id, campaign_id and created_time are read
							// from each entry below.
							sb.Append("/adsets?fields=id,account_id,campaign_id,bid_strategy,bid_constraints,billing_event,budget_remaining,configured_status,created_time,daily_budget,effective_status,end_time,issues_info,lifetime_budget,lifetime_spend_cap,name,optimization_goal,optimization_sub_event,recurring_budget_semantics,review_feedback,start_time,status,updated_time");

							authorization = aeConnectors.getAuthorizationToken(User);

							int pageCount = 0;

							while (sb.Length > 0)
							{
                                await acquireConnectionSemaphore();

                                //download code goes here

                                string tempOut = await raldaDex.fileDownload("GET", sb.ToString(), authorization, null, "application/json", null, false, 100, "aQFBaaAAB2" + pageCount.ToString(), cts).ConfigureAwait(false);

								if (string.IsNullOrEmpty(tempOut) || tempOut.StartsWith("!"))
								{
									// A failed download returns before af.adSets is replaced and
									// skips the ads block.
									return false;
								}

								object o = aeJSON.JsonDecode(tempOut);

								if (o.GetType() == typeof(aeJsonObject<string, object>))
								{
									try
									{
										aeJsonObject<string, object> d = (aeJsonObject<string, object>)o;

										if (d.ContainsKey("data") && d["data"].GetType() == typeof(ArrayList))
										{
											ArrayList a = (ArrayList)d["data"];

											for (int i = a.Count, j = 0; j < i; j++)
											{
												if (a[j] != null && a[j].GetType() == typeof(aeJsonObject<string, object>))
												{
													aeJsonObject<string, object> af_adset = (aeJsonObject<string, object>)a[j];

													if (af_adset != null)
													{
														AdSet thisAdset = new AdSet();

														string fbid = string.Empty;

														if (af_adset.ContainsKey("id"))
														{
															fbid = (string)af_adset["id"];

															thisAdset.id = fbid;

															// name, accountID and campaignID are left unset when
															// absent. Only createdTime falls back to
															// string.Empty.
															if (af_adset.ContainsKey("name"))
															{
																thisAdset.name = (string)af_adset["name"];
															}

															if (af_adset.ContainsKey("account_id"))
															{
																thisAdset.accountID = (string)af_adset["account_id"];
															}

															if (af_adset.ContainsKey("campaign_id"))
															{
																thisAdset.campaignID = (string)af_adset["campaign_id"];
															}

															if (af_adset.ContainsKey("created_time"))
															{
																thisAdset.createdTime = (string)af_adset["created_time"];
															}
															else
															{
																thisAdset.createdTime = string.Empty;
															}

															adSets.Add(thisAdset);
														}
													}
												}
											}
										}
									}
									catch
									{

									}
								}

								sb = new StringBuilder("");

                                if (tempOut.Contains("\"next\""))
                                {
                                    //turn this into a stringbuilder
                                    //we hack our way in here!

                                    int locationOfPagination = tempOut.LastIndexOf("\"paging\"") + 8;

                                    locationOfPagination = tempOut.IndexOf("\"next\"", locationOfPagination) + 6;

                                    locationOfPagination = tempOut.IndexOf('"', locationOfPagination) + 1;

                                    int locationOfPaginationEnd = tempOut.IndexOf('"', locationOfPagination) - locationOfPagination;

                                    string builder = (new StringBuilder(tempOut, locationOfPagination, locationOfPaginationEnd, locationOfPaginationEnd)).ToString().Replace("\\/", "/");

                                    raldaDex.UrlDecode(builder);

                                    builder = System.Text.RegularExpressions.Regex.Unescape(builder);

                                    builder = raldaDex.UrlDecode(builder);

                                    sb = new StringBuilder(builder);

                                    pageCount++;
                                }


                                if (sb.Length > 0)
								{

									raldaDex.instance.msgBox("Total Records Found: " + adSets.Count.ToString());
								}



							}

						}
						catch
						{

						}

						// Set even when an exception cut parsing short, so the list may be
						// partial.
						af.adSets = adSets;

					}

					// Same selection rule, using the "on_ads_" prefix.
					if (dataRequested.StartsWith("on_ads_") || dataRequested == raldaDex.stringTable[2502] || dataRequested == "on_ads_ad")
					{
						List<AeAd> aeAds = new List<AeAd>();

						//getting the full ads list

						try
						{


							raldaDex.instance.msgBox("Fetching Ads list");



							sb = new StringBuilder(Connector.ApiBaseUrl);

							if (dataRequested == raldaDex.stringTable[2502] || dataRequested == "on_ads_ad")
							{
								sb.Append(parentID);
							}
							else
							{
								// For example, "on_ads_789" requests ApiBaseUrl +
								// "789/ads?fields=…".
								sb.Append(dataRequested.Substring("on_ads_".Length));
							}


							sb.Append("/ads?fields=id,created_time,configured_status,effective_status,name,status,preview_shareable_link,updated_time");

							authorization = aeConnectors.getAuthorizationToken(User);

							int pageCount = 0;

							while (sb.Length > 0)
							{
                                await acquireConnectionSemaphore();

                                //download code goes here

                                string tempOut = await raldaDex.fileDownload("GET", sb.ToString(), authorization, null, "application/json", null, false, 100, "aQFBaaFFD3" + pageCount.ToString(), cts).ConfigureAwait(false);

								if (string.IsNullOrEmpty(tempOut) || tempOut.StartsWith("!"))
								{
									// A failed download returns before af.ads is replaced.
									return false;
								}

								object o = aeJSON.JsonDecode(tempOut);

								if (o.GetType() == typeof(aeJsonObject<string, object>))
								{
									try
									{
										aeJsonObject<string, object> d = (aeJsonObject<string, object>)o;

										if (d.ContainsKey("data") && d["data"].GetType() == typeof(ArrayList))
										{
											ArrayList a = (ArrayList)d["data"];

											for (int i = a.Count, j = 0; j < i; j++)
											{
												if (a[j] != null && a[j].GetType() == typeof(aeJsonObject<string, object>))
												{
													aeJsonObject<string, object> af_ad = (aeJsonObject<string, object>)a[j];

													if (af_ad != null)
													{
														AeAd aeAd = new AeAd();

														string fbid = string.Empty;

														if (af_ad.ContainsKey("id"))
														{
															fbid = (string)af_ad["id"];

															aeAd.id = fbid;

															if (af_ad.ContainsKey("name"))
															{
																// A key present with a null value also becomes
																// string.Empty, so the Replace below never runs on
																// null.
																aeAd.name = (string)af_ad["name"] ?? string.Empty;
															}
															else
															{
																aeAd.name = string.Empty;
															}

															// Newlines become spaces, so the name holds no line
															// breaks.
															aeAd.name = aeAd.name.Replace("\n", " ");

															if (af_ad.ContainsKey("account_id"))
															{
																aeAd.accountID = (string)af_ad["account_id"];
															}

															if (af_ad.ContainsKey("campaign_id"))
															{
																aeAd.campaignID = (string)af_ad["campaign_id"];
															}

															// The ad-set id is read under the key held in
															// stringTable[3221].
															if (af_ad.ContainsKey(raldaDex.stringTable[3221]))
															{
																aeAd.adSetID = (string)af_ad[raldaDex.stringTable[3221]];
															}

															if (af_ad.ContainsKey("created_time"))
															{
																aeAd.createdTime = (string)af_ad["created_time"];
															}
															else
															{
																aeAd.createdTime = string.Empty;
															}

															aeAds.Add(aeAd);
														}
													}
												}
											}
										}
									}
									catch
									{

									}
								}

								sb = new StringBuilder("");

                                if (tempOut.Contains("\"next\""))
                                {
                                    //turn this into a stringbuilder
                                    //we hack our way in here!

                                    int locationOfPagination = tempOut.LastIndexOf("\"paging\"") + 8;

                                    locationOfPagination = tempOut.IndexOf("\"next\"", locationOfPagination) + 6;

                                    locationOfPagination = tempOut.IndexOf('"', locationOfPagination) + 1;

                                    int locationOfPaginationEnd = tempOut.IndexOf('"', locationOfPagination) - locationOfPagination;

                                    string builder = (new StringBuilder(tempOut, locationOfPagination, locationOfPaginationEnd, locationOfPaginationEnd)).ToString().Replace("\\/", "/");

                                    raldaDex.UrlDecode(builder);

                                    builder = System.Text.RegularExpressions.Regex.Unescape(builder);

                                    builder = raldaDex.UrlDecode(builder);

                                    sb = new StringBuilder(builder);

                                    pageCount++;
                                }

                                if (sb.Length > 0)
								{

									raldaDex.instance.msgBox("Total Records Found: " + aeAds.Count.ToString());
								}
                            }

						}
						catch
						{

						}

						// Set even after an exception, so the list may be partial.
						af.ads = aeAds;
					}

					// Stops at the first matching account. Ids are unique keys in Ae1jBW3v.
					break;
				}
			}

			// Also reached when parentID matched nothing or a block's exception was absorbed.
			return true;
		}

		/// <summary>
		/// Clears nameMap and fills it, across all pages, with "PRID" + id mapped to the name of
		/// each entry under the parentID request. Failures end the download quietly with whatever
		/// was stored.
		/// </summary>
		internal async Task getPageData(string User, string parentID, CancellationTokenSource cts)
		{
			//primary data download


			nameMap.Clear();

			try
			{
				raldaDex.instance.msgBox("Getting Page list);");

				// The URL is ApiBaseUrl + parentID followed by the path held in stringTable[3502].
				StringBuilder sb = new StringBuilder(Connector.ApiBaseUrl);

				sb.Append(parentID);

				sb.Append(raldaDex.stringTable[3502]);


				string authorization = aeConnectors.getAuthorizationToken(User);

				int pageCount = 0;


				while (sb.Length > 0)
				{
                    await acquireConnectionSemaphore();

                    //download code goes here

                    string tempOut = await raldaDex.fileDownload("GET", sb.ToString(), authorization, null, "application/json", null, false, 100, "aFBAb" + pageCount.ToString(), cts).ConfigureAwait(false);

					// A failed download ends the method, leaving the names already added in
					// nameMap.
					if (string.IsNullOrEmpty(tempOut) || tempOut.StartsWith("!"))
					{
						return;
					}

					object o = aeJSON.JsonDecode(tempOut);

					if (o.GetType() == typeof(aeJsonObject<string, object>))
					{
						try
						{
							aeJsonObject<string, object> d = (aeJsonObject<string, object>)o;

							if (d.ContainsKey("data") && d["data"].GetType() == typeof(ArrayList))
							{
								ArrayList a = (ArrayList)d["data"];

								for (int i = a.Count, j = 0; j < i; j++)
								{
									if (a[j] != null && a[j].GetType() == typeof(aeJsonObject<string, object>))
									{
										aeJsonObject<string, object> af_campaign = (aeJsonObject<string, object>)a[j];

										if (af_campaign != null)
										{
											//we have a result

											string fbid = string.Empty;

											string name = string.Empty;

											if (af_campaign.ContainsKey("id"))
											{
												fbid = (string)af_campaign["id"];

												if (af_campaign.ContainsKey("name"))
												{
													name = (string)af_campaign["name"];
												}

												// A missing name is stored as string.Empty. A
												// duplicate id makes Add throw; the catch below
												// absorbs it, so the rest of that page's entries are
												// skipped.
												nameMap.Add("PRID" + fbid, name);
											}
										}
									}
								}
							}
						}
						catch
						{

						}
					}

					//check for next

					sb = new StringBuilder("");

                    // Same next-URL extraction as in getAdData.
                    if (tempOut.Contains("\"next\""))
                    {
                        //turn this into a stringbuilder
                        //we hack our way in here!

                        int locationOfPagination = tempOut.LastIndexOf("\"paging\"") + 8;

                        locationOfPagination = tempOut.IndexOf("\"next\"", locationOfPagination) + 6;

                        locationOfPagination = tempOut.IndexOf('"', locationOfPagination) + 1;

                        int locationOfPaginationEnd = tempOut.IndexOf('"', locationOfPagination) - locationOfPagination;

                        string builder = (new StringBuilder(tempOut, locationOfPagination, locationOfPaginationEnd, locationOfPaginationEnd)).ToString().Replace("\\/", "/");

                        raldaDex.UrlDecode(builder);

                        builder = System.Text.RegularExpressions.Regex.Unescape(builder);

                        builder = raldaDex.UrlDecode(builder);

                        sb = new StringBuilder(builder);

                        pageCount++;

                    }

                    if (sb.Length > 0)
					{

						raldaDex.instance.msgBox("Total Records Found: " + nameMap.Count.ToString());
					}

				}

			}
			catch
			{

			}

		}

		/// <summary>
		/// Orders pairs by ascending Value and can serve as a Comparison for List.Sort. For
		/// example, values 1.5 and 2.0 give a negative result, putting 1.5 first.
		/// </summary>
		private static int compareValues(KeyValuePair<string, double> a, KeyValuePair<string, double> b)
		{
			return a.Value.CompareTo(b.Value);
		}

        /// <summary>
        /// Get_Campaign_Filter's result must contain "~" to be used. Otherwise, or when it is
        /// empty, "" is returned.
        /// </summary>
        private string Get_campaign_data(string str)
        {
            string output = Get_Campaign_Filter(str);

            if (String.IsNullOrEmpty(output) || !output.Contains("~"))
            {
                return "";
            }

            return Check_Campaign_Both(output);
        }

        private string Check_Campaign_Both(string val)
        {
            // The split is at the first "~". For example, "starts_with~a~b" gives filter
            // "starts_with" and value "a~b".
            int pos = val.IndexOf("~");
            string filter = val.Substring(0, pos);
            string number = val.Substring(pos + 1);

            // Every branch in this method URL-encodes the value before appending it.
            if (filter == "eq")
            {
                return raldaDex.stringTable[2990] + raldaDex.UrlEncode(number);
            }

            if (filter == "neq")
            {
                return raldaDex.stringTable[2992] + raldaDex.UrlEncode(number);
            }

            // \Q and \E mark the value as literal text in regex syntaxes that support them, and ^
            // anchors it at the start. "starts_with~abc" yields "=~^\Q" + encoded "abc" + "\E".
            if (filter == "starts_with")
            {
                return "=~^\\Q" + raldaDex.UrlEncode(number) + "\\E";
            }

            if (filter == "ends_with")
            {
                // Here the $ anchors the literal value at the end instead.
                return "=~\\Q" + raldaDex.UrlEncode(number) + "\\E$";
            }

            if (filter == "cont")
            {
                return raldaDex.stringTable[2996] + raldaDex.UrlEncode(number);
            }

            if (filter == "not_cont")
            {
                return raldaDex.stringTable[2998] + raldaDex.UrlEncode(number);
            }

            if (filter == "containsCI")
            {
                return raldaDex.stringTable[3000] + raldaDex.UrlEncode(number);
            }

            if (filter == "not_containsCI")
            {
                return raldaDex.stringTable[3002] + raldaDex.UrlEncode(number);
            }

            if (filter == raldaDex.stringTable[3003])
            {
                // Negated forms of the starts-with and ends-with patterns use "!~" in place of
                // "=~".
                return "!~^\\Q" + raldaDex.UrlEncode(number) + "\\E";
            }

            if (filter == raldaDex.stringTable[3004])
            {
                return "!~\\Q" + raldaDex.UrlEncode(number) + "\\E$";
            }

            if (filter == raldaDex.stringTable[3005])
            {
                return raldaDex.stringTable[3006] + raldaDex.UrlEncode(number);
            }

            if (filter == raldaDex.stringTable[3007])
            {
                return raldaDex.stringTable[3008] + raldaDex.UrlEncode(number);
            }

            // An unrecognised filter name yields "", so the caller gets no fragment.
            return "";
        }

        /// <summary>
        /// Same guard as Get_campaign_data, but the value is passed on without URL-encoding.
        /// </summary>
        private string Get_campaign_data_p(string p)
        {
            string output = Get_Campaign_Filter(p);

            if (string.IsNullOrEmpty(output) || !output.Contains("~"))
            {
                return string.Empty;
            }

            return Check_Campaign_Positive(output);
        }

        /// <summary>
        /// Splits at the first "~" and, unlike Check_Campaign_Both, appends the value unencoded.
        /// </summary>
        private string Check_Campaign_Positive(string val)
        {
            int pos = val.IndexOf("~");
            string filter = val.Substring(0, pos);
            string number = val.Substring(pos + 1);

            // Only this case maps to a different prefix (stringTable[2990]). The other cases reuse
            // the matched filter token itself as the prefix.
            if (filter == raldaDex.stringTable[174])
            {
                return raldaDex.stringTable[2990] + number;
            }

            if (filter == raldaDex.stringTable[3000])
            {
                return raldaDex.stringTable[3000] + number;
            }

            if (filter == raldaDex.stringTable[1428])
            {
                return raldaDex.stringTable[1428] + number;
            }

            if (filter == raldaDex.stringTable[3009])
            {
                return raldaDex.stringTable[3009] + number;
            }

            if (filter == raldaDex.stringTable[261])
            {
                return raldaDex.stringTable[261] + number;
            }

            if (filter == raldaDex.stringTable[3010])
            {
                return raldaDex.stringTable[3010] + number;
            }

            if (filter == raldaDex.stringTable[3011])
            {
                return raldaDex.stringTable[3011] + number;
            }

            // Filters outside these cases produce an empty fragment.
            return string.Empty;
        }
    }
}
