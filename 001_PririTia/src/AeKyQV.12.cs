/*
 * Sorts the rows of a table column by column over several keys, sends a report file by email in
 * three ways, and drives a list of named entries whose selection is forwarded to Ae2jBjj. AeKj2b6v
 * sorts one key with the heap sort in AekW0bk, AejVJ6v and AexKwK, then calls itself on each run
 * of equal values so the next key breaks the tie. Ae5by7g posts a MIME message over HTTP, AeQQv
 * posts hand-built JSON over HTTP, and AeB1yw uses SmtpClient; each returns null on success or a
 * '!'-prefixed error text. The list handlers share AeqZ0q3v, the status text Ae1xv1y and the
 * boundary index Ae6y1z8y. Each handler finds the selected entry with Aeb, passes its name to
 * AeqxW1z, and recolours the list with Aez only when that call returns non-null.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Linq;
using System.Threading.Tasks;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.IO;
using System.IO.Compression;
using System.Net.Http.Json;
using ExcelDna.Integration;
using System.Threading;
using System.Management;

namespace PririTia
{
	public partial class AeKyQV : INotifyPropertyChanged // Represents an instance of the debugger
	{
		/// <summary>
		/// Multi-key sort. Each search entry is split on aeCore.AeKb0q6z into column, mode,
		/// direction and optional modifiers. The entry sorts the column's values, either all rows
		/// when scopePositions is null or only those rows, and appends table positions to results
		/// in sorted order. A run of equal values is handed to the next entry. For example, with
		/// column values [2,1,2] the order is [1,0,2]: position 1 goes straight to results and
		/// positions 0 and 2 are sorted again by the next entry. Returns null, or an error text for
		/// an unknown column.
		/// </summary>
		private string AeKj2b6v(
			List<string> searchEntries, int entryIndex,
			List<int> scopePositions, aeTable table, ref List<int> results )
		{
			// All keys are used up, so the positions in scope tie on every key. They are appended
			// in ascending table order, which gives ties a fixed order that the heap sort alone
			// does not keep.
			if ( entryIndex >= searchEntries.Count )
			{
				if ( scopePositions != null && scopePositions.Count > 0 )
				{
					scopePositions.Sort();
					results.AddRange( scopePositions ); }
				return null; }
			// A null or empty entry returns null without adding the positions in its scope to
			// results.
			string entry = searchEntries[entryIndex] ?? string.Empty;
			if ( string.IsNullOrEmpty( entry ) ) { return null; }
			if ( entry.EndsWith( char.ToString( ' ' ) + "♦" ) ) { entry += " "; }
			bool bASCII = false;
			string XLEntry1 = string.Empty; string XLEntry2 = string.Empty;
			bool bSearchAsc = false;
			bool bUseModifiers = false;
			// More than four parts turns on both flags. Exactly four parts sets one of the two
			// flags when the fourth part matches g[883] or g[939]. Otherwise neither flag is set.
			// bASCII keeps case; when it is false, modes g[882] and g[943] lowercase values before
			// sorting. bUseModifiers resolves the column through aeCore.AejgYV instead of matching
			// header names.
			string[] parts = entry.Split( aeCore.AeKb0q6z );
			if ( parts.Length > 4 ) { bUseModifiers = true; bASCII = true; }
			else if ( parts.Length > 3 && parts[3] == aeCore.g[883] ) { bUseModifiers = true; bASCII = false; }
			else if ( parts.Length > 3 && parts[3] == aeCore.g[939] ) { bUseModifiers = false; bASCII = true; }
			else { bUseModifiers = false; bASCII = false; }
			// With fewer than three parts, XLEntry1 and XLEntry2 stay empty and bSearchAsc stays
			// false, so the sort runs descending.
			if ( parts.Length > 2 )
			{
				XLEntry1 = parts[0]; XLEntry2 = parts[1]; bSearchAsc = parts[2].StartsWith(aeCore.g[940], StringComparison.OrdinalIgnoreCase );
			}
			// Find table position
			int columnIndex = -1;
			// Headers are matched without regard to case, and the first matching column wins.
			if ( bUseModifiers ) { columnIndex = aeCore.AejgYV( XLEntry1 ); }
			else { for ( int columnCount = table.AeJBQ6w.Count, i = 0; i < columnCount; i++ )
					{ if ( table.AekqkZ( i ).Equals(XLEntry1, StringComparison.OrdinalIgnoreCase ) ) { columnIndex = i; break; } } }

			// The error travels back up every level of the recursion. Positions already appended
			// to results by earlier runs stay there.
			if ( columnIndex == -1 ) { return $"{aeCore.g[941]}{aeCore.AeKb0q6z}{XLEntry1}"; }
			// Table column type
			int columnType = table.AeXQ1wk( columnIndex );
			List<int> order = new List<int>(); // Any new lookup values for the next search
			string[] stringValues = Array.Empty<string>();
			int[] idValues = Array.Empty<int>();
			double?[] numberValues = Array.Empty<double?>();
			// valueKind records which array was filled and is used in the duplicate scan: 1 for
			// strings, 2 for nullable doubles, 4 for ints. The other arrays stay empty.
			int valueKind = 0;
			// Find the source list of values (lookups are sequential for multiple search values)
			if ( columnType == 1 ) // String
			{
				if ( XLEntry2.Equals(aeCore.g[882], StringComparison.OrdinalIgnoreCase ) )
				{
					valueKind = 1;
					// The whole column is cloned so that lowercasing and the in-place sort do not
					// change the table's own array. In the scoped branch, index k of the returned
					// array pairs with scopePositions[k].
					if ( scopePositions == null ) { stringValues = (string[])table.Ae5xQ2g9q( columnIndex ).Clone(); }
					else { stringValues = table.Aeq6vWJ( columnIndex, scopePositions ); } // Complete list of values in scope
					if ( !bASCII ) // Lower case all before searching
					{ int length = stringValues.Length;
						for ( int i = 0; i < length; i++ )
						{ if ( stringValues[i] != null ) { stringValues[i] = stringValues[i].ToLowerInvariant(); } } }
					// order[k] is the index, within the value array and within scopePositions when
					// scoped, of the k-th value after sorting.
					order = this.AekW0bk( ref stringValues, bSearchAsc );
				}
				else if ( XLEntry2.Equals(aeCore.g[942], StringComparison.OrdinalIgnoreCase ) )
				{
					valueKind = 4;
					// Mode g[942] sorts the column's integer data taken from Ae9qQ7qg, with no
					// case handling.
					if ( scopePositions == null ) { idValues = (int[])table.Ae9qQ7qg( columnIndex ).Clone(); }
					else { idValues = table.Aex9kX( columnIndex, scopePositions ); }
					order = this.AekW0bk( ref idValues, bSearchAsc );
				}
				else if ( XLEntry2.Equals(aeCore.g[943], StringComparison.OrdinalIgnoreCase ) )
				{
					valueKind = 1;
					if ( scopePositions == null ) { stringValues = (string[])table.Ae5xQ2g9q( columnIndex ).Clone(); }
					else { stringValues = table.Aeq6vWJ( columnIndex, scopePositions ); } // Complete list of values in scope
					int length = stringValues.Length;
					for ( int i = 0; i < length; i++ )
					{ if ( stringValues[i] != null )
						{ if ( stringValues[i].Contains( '@' ) )
							{ if ( bASCII ) { stringValues[i] = stringValues[i].Substring(stringValues[i].IndexOf( '@' ), stringValues[i].Length - stringValues[i].IndexOf( '@' )); }
								else { stringValues[i] = stringValues[i].Substring(stringValues[i].IndexOf( '@' ), stringValues[i].Length - stringValues[i].IndexOf( '@' )).ToLowerInvariant(); } }
							else
							{ if ( bASCII ) { stringValues[i] = stringValues[i]; }
								else { stringValues[i] = stringValues[i].ToLowerInvariant(); } } } }
					order = this.AekW0bk( ref stringValues, bSearchAsc );
				}
				else if ( XLEntry2.Equals(aeCore.g[944], StringComparison.OrdinalIgnoreCase ) )
				{
					// Mode g[944] reads the string column through Ae9jqKx, the same numeric
					// accessor that date columns use.
					valueKind = 2; // Numeric string
					if ( scopePositions == null ) { numberValues = (double?[])table.Ae9jqKx( columnIndex ).Clone(); }
					else { numberValues = table.AeW8b4z( columnIndex, scopePositions ); } // Complete list of values in scope
					order = this.AekW0bk( ref numberValues, bSearchAsc );
				}
			}
			else if ( columnType == 2 ) // Double
			{
				valueKind = 2;
				if ( scopePositions == null ) { numberValues = (double?[])table.AeJ0v8jQ( columnIndex ).Clone(); }
				else { numberValues = table.AeqQ7jK( columnIndex, scopePositions ); } // Complete list of values in scope
				order = this.AekW0bk( ref numberValues, bSearchAsc );
			}
			else if ( columnType == 3 ) // Date
			{
				valueKind = 2;
				if ( scopePositions == null ) { numberValues = (double?[])table.Ae9jqKx( columnIndex ).Clone(); }
				else { numberValues = table.AeW8b4z( columnIndex, scopePositions ); } // Complete list of values in scope
				order = this.AekW0bk( ref numberValues, bSearchAsc );
			}
			else // Boolean
			{
				valueKind = 1;
				if ( scopePositions == null ) { stringValues = (string[])table.Ae5xQ2g9q( columnIndex ).Clone(); }
				else { stringValues = table.Aeq6vWJ( columnIndex, scopePositions ); } // Complete list of values
				order = this.AekW0bk( ref stringValues, bSearchAsc );
			}
			// Values are completely sorted at this point, find the cases where the sorted values are duplicated
			// so the next search will know to narrow the search to exclude previous matches
			List<int> duplicates = new List<int>();
			// A sorted entry is flagged when it equals the next one. For sorted values
			// [1,2,2,2,3]: index 0 is unique and goes to results; indices 1 and 2 are flagged;
			// index 3 ends the run and triggers a recursion on three positions; index 4 is unique.
			// Two null values compare equal and group together, but two NaN values do not.
			int count = order.Count;
			for ( int i = 0; i < count; i++ )
			{ bool isDuplicate = false;
				// Compare the value below the current position to this one to see if they are the same
				if ( i < count - 1 )
				{ if ( valueKind == 1 ) // String, Boolean
					{ if ( stringValues[i] == stringValues[i + 1] ) { isDuplicate = true; } }
					else if ( valueKind == 2 ) // Numeric, Date
					{ if ( numberValues[i] == numberValues[i + 1] ) { isDuplicate = true; } }
					else if ( valueKind == 4 )
					{ if ( idValues[i] == idValues[i + 1] ) { isDuplicate = true; } } }
				if ( isDuplicate )
				{ // Find the position in the table of this value and add to the list that will be the base of the next search
					// When scoped, order indexes scopePositions, so it is mapped back to a table
					// position. Unscoped, order is already a table position.
					if ( scopePositions == null ) { duplicates.Add( order[i] ); }
					else { duplicates.Add( scopePositions[order[i]] ); } }
				// If the list to search in for the next column is ready
				else if ( duplicates.Count > 0 )
				{ // Find the position in the table of this value and add to the list that will be the base of the next search
					if ( scopePositions == null ) { duplicates.Add( order[i] ); }
					else { duplicates.Add( scopePositions[order[i]] ); }
					// Commence next search with this list if not complete
					string error = this.AeKj2b6v( searchEntries, entryIndex + 1, duplicates, table, ref results );
					if ( !string.IsNullOrEmpty(error ) ) { return error; }
					duplicates = new List<int>(); } // Reset
				else // Nothing is duplicated, just add to the final list
				{ // Add position directly on the assumption that parameter checking was completed 
					// A unique value needs no further keys, so its position is final.
					if ( scopePositions == null ) { results.Add( order[i] ); }
					else { results.Add( scopePositions[order[i]] ); } } }
			return null;
		}
		// Heap sort returning the original positions in sorted order
		private List<int> AekW0bk<T>( ref T[] values, bool ascending = true )
		{
			int length = values.GetLength( 0 );
			int[] positions = new int[length]; // Element index in table column
			for ( int i = 0; i < length; i++ ) { positions[i] = i; }
			// Build the heap
			for ( int start = (length / 2) - 1; start >= 0; start-- ) { this.AejVJ6v<T>( start, length, ref values, ref positions, ascending ); }
			// Each pass hands index 0 and end to AexkWV, then sifts the new root down within [0,
			// end). Everything from end onward is finished.
			for ( int end = length - 1; end >= 1; end-- ) { this.AexkWV<T>( 0, end, ref values, ref positions ); this.AejVJ6v<T>( 0, end, ref values, ref positions, ascending ); }
			return positions.ToList<int>();
		}
		/// <summary>
		/// The children of root are 2r+1 and 2r+2, counted only when below end. The child that
		/// AexKwK prefers replaces root if it is also preferred over root, and sifting continues
		/// from that child. Sifting stops at a leaf or when root already wins.
		/// </summary>
		private void AejVJ6v<T>( int root, int end, ref T[] values, ref int[] positions, bool ascending = true ) // Sift down for the heap sort
		{ int child;
			int left = (root * 2) + 1;
			int right = left + 1;
			while ( true )
			{ try
				{ if ( left >= end ) { break; }
					if ( right >= end ) { child = left; }
					else if ( this.AexKwK( values[right], values[left], ascending ) ) { child = right; }
					else { child = left; }
					if ( this.AexKwK( values[child], values[root], ascending ) )
					{ this.AexkWV( root, child, ref values, ref positions );
						root = child;
						left = (child * 2) + 1;
						right = left + 1; }
					else { break; }
				} catch { } } }
		/// <summary>
		/// Returns true when first belongs above second in the heap. Ascending means first is
		/// greater; descending means first is smaller. A null first always wins and a null second
		/// loses to any value. Strings compare through Comparer&lt;T&gt;.Default, which is
		/// culture-sensitive.
		/// </summary>
		private bool AexKwK<T>( T first, T second, bool ascending = true ) // Heap sort comparison method
		{ if ( first == null ) { return true; }
			else if ( second == null ) { return false; }
			int comparison = Comparer<T>.Default.Compare( first, second );
			if ( ascending) { if ( comparison > 0 ) { return true; } else { return false; } }
			else { if ( comparison < 0 ) { return true; } else { return false; } }
		}
		/// <summary>
		/// Builds a MailMessage, converts it with MimeKit, and posts the MIME text prefixed by
		/// g[945] to g[946] through aeCore.Ae3kkWK. Returns null on success or when cancelled
		/// before starting, and g[48] when cancelled during the request. A '!' response is cut to
		/// 200 characters, and any exception becomes "!Exception …". An attachment is always added,
		/// so an unusable path ends in the exception branch.
		/// </summary>
		internal static async Task<string> Ae5by7g( string authToken, string fromAddress, List<string> recipients, string bccAddress, string subject, string body, string attachmentPath, bool isHtml, CancellationTokenSource cts )
		{ if ( cts.IsCancellationRequested ) { return null; }
			try { using MailMessage message = new MailMessage();
				message.From = new MailAddress( fromAddress );
				// Recipients that are empty or only spaces are skipped.
				foreach (string recipient in recipients ) { if ( !string.IsNullOrEmpty( recipient.Trim() ) ) { message.To.Add( recipient ); } }
				if ( !string.IsNullOrEmpty( bccAddress ) ) { message.Bcc.Add( bccAddress ); }
				message.Subject = subject;
				message.Body = body;
				if ( isHtml ) { message.IsBodyHtml = true; }
				Attachment attachment = new Attachment( attachmentPath ); // File should have been locked and verified at this point
				System.Net.Mime.ContentDisposition disposition = attachment.ContentDisposition;
				// The date, name and size fields of the attachment header are read from the file
				// itself through aeCore helpers.
				disposition.CreationDate = aeCore.Aeq2gvY(attachmentPath ); disposition.ModificationDate = aeCore.Aeqybg(attachmentPath ); disposition.ReadDate = aeCore.Aeq0vBY(attachmentPath ); 
				disposition.FileName = aeCore.AeQGv1w(attachmentPath ); disposition.Size = aeCore.Ae3xy9y7v(attachmentPath ); disposition.DispositionType = "attachment";
				message.Attachments.Add( attachment );
				MimeKit.MimeMessage mimeMessage = MimeKit.MimeMessage.CreateFromMailMessage(message );
				string requestBody = aeCore.g[945] + mimeMessage.ToString();
				string endpoint = aeCore.g[946];
				string response = await aeCore.Ae3kkWK("POST", endpoint, authToken, null, aeCore.g[947], requestBody, true, 100, cts).ConfigureAwait(false);
				if ( cts.IsCancellationRequested ) { return aeCore.g[48]; }
				// Only a response starting with '!' counts as failure; any other response,
				// including an empty one, is success.
				if ( !string.IsNullOrEmpty(response ) && response.StartsWith( '!' ) )
				{ return response.Length > 200 ? response.Substring( 0, 200 ) : response; } // Always deliver 200 chars max
				return null;
			} catch (Exception ex ) { return $"!Exception {aeCore.g[948]}{aeCore.AeKb0q6z}{ex?.Message}"; }
		}
		/// <summary>
		/// Builds a JSON sendMail payload by hand, as the message's subject, body with html or text
		/// content type, toRecipients, optional bccRecipients and an optional file attachment, then
		/// posts it to g[952]. Subject, body and addresses pass through JsonEncodedText.Encode so
		/// quotes and control characters are escaped. Return values follow the same rules as
		/// Ae5by7g.
		/// </summary>
		internal static async Task<string> AeQQv( string authToken, string fromAddress, List<string> recipients, string bccAddress, string subject, string body, string attachmentPath, bool isHtml, CancellationTokenSource cts )
		{ if ( cts.IsCancellationRequested ) { return null; }
			try {
				// The file check through aeCore.Aekq8xk runs before anything is read. Its failure
				// text g[949] is returned without sending.
				if ( !aeCore.Aekq8xk( attachmentPath ) ) { return aeCore.g[949]; }
				// Reference  https://learn.microsoft.com/en-us/graph/api/user-sendmail?view=graph-rest-1.0&tabs=csharp
				string contentBytes = Convert.ToBase64String( File.ReadAllBytes( attachmentPath ) );
				System.Text.StringBuilder json = new System.Text.StringBuilder();
                json.Append( $"{{\"message\": {{" );
				json.Append( $"\"subject\": \"{JsonEncodedText.Encode( subject ?? string.Empty )}\", " );
				json.Append( $"\"body\": {{" );
				if ( isHtml ) { json.Append( $"\"contentType\": \"html\"," ); }
				else { json.Append( $"\"contentType\": \"text\"," ); }
				json.Append( $"\"content\": \"{JsonEncodedText.Encode( body )}\"}}," );
                json.Append( "\"toRecipients\": [" );
                // Empty recipients are skipped. Each address object is followed by g[950], and
                // g[604] closes the array.
                foreach ( string recipient in recipients ) { if ( !string.IsNullOrEmpty( recipient ) ) { json.Append( $"{{\"emailAddress\": {{" ); json.Append( $"\"address\": \"{JsonEncodedText.Encode( recipient )}\"}}" ); json.Append( aeCore.g[950] ); } }
                json.Append( aeCore.g[604] );
				if ( !string.IsNullOrEmpty(bccAddress ) )
				{ json.Append( "\"bccRecipients\": [" );
					json.Append( $"{{\"emailAddress\": {{" ); json.Append( $"\"address\": \"{JsonEncodedText.Encode( bccAddress )}\"" ); json.Append( $"}}" ); json.Append( "}" ); json.Append( aeCore.g[604] ); }
                if ( !string.IsNullOrEmpty( attachmentPath ) ) // Should be locked by caller and verified
                {   json.Append( "\"attachments\": [{" );
                    json.Append( "\"@odata.type\": \"#microsoft.graph.fileAttachment\"," );
                    json.Append( $"\"name\": \"{aeCore.AeQGv1w(attachmentPath )}\"," );
                    // A path whose lowercase form ends with g[951] is sent as PDF; every other
                    // file is labelled as Excel.
                    if ( attachmentPath.ToLower().EndsWith( aeCore.g[951] ) ) { json.Append( "\"contentType\": \"application/pdf\"," ); }
					else { json.Append( "\"contentType\": \"application/vnd.ms-excel\"," ); }
                    json.Append( $"\"contentBytes\": \"{contentBytes}\"" );
                    json.Append( aeCore.g[220] ); }
                json.Append( aeCore.g[223] );
                string endpoint = aeCore.g[952];
                string response = await aeCore.Ae3kkWK("POST", endpoint, authToken, null, "application/json", json.ToString(), true, 100, cts ).ConfigureAwait(false);
				if ( cts.IsCancellationRequested ) { return aeCore.g[48]; }
				if ( !string.IsNullOrEmpty(response ) && response.StartsWith( '!' ) )
				{ return response.Length > 200 ? response.Substring( 0, 200 ) : response; } // Always deliver 200 chars max
				return null;
			} catch (Exception ex ) { return $"!Exception {aeCore.g[953]}{aeCore.AeKb0q6z}{ex?.Message}"; }
		}
		/// <summary>
		/// Sends through SmtpClient. isHtml and ignoreCertificateNameErrors take effect only when
		/// exactly "true", case included. Credentials are set whenever authMode is non-empty,
		/// whatever its value. Cancelling cts during the send surfaces as an exception and so
		/// returns an error text.
		/// </summary>
		internal static async Task<string> AeB1yw( string smtpHost, string fromAddress, string subject, string body,
			string isHtml, string fromName, List<string> recipients, bool bccSender, string attachmentPath, string ignoreCertificateNameErrors,
			int port, string authMode, string userName, string password, CancellationTokenSource cts )
		{ // Returns null if successful
			string error = null;
			System.Net.Security.RemoteCertificateValidationCallback nameMismatchCallback = null;
			try { using ( MailMessage message = new MailMessage() )
			  { using ( SmtpClient smtpClient = new SmtpClient( smtpHost ) )
				    { message.From = new MailAddress( fromAddress, fromName );
                      foreach (string recipient in recipients ) { message.To.Add(recipient ); }
					  if ( bccSender ) { message.Bcc.Add( fromAddress ); }
					  message.Subject = subject;
					  message.Body = body;
					  if ( isHtml == "true" ) { message.IsBodyHtml = true; }
					  Attachment attachment = new Attachment( attachmentPath ); // File should have been locked and verified at this point
					  System.Net.Mime.ContentDisposition disposition = attachment.ContentDisposition;
					  disposition.CreationDate = aeCore.Aeq2gvY(attachmentPath ); disposition.ModificationDate = aeCore.Aeqybg(attachmentPath ); disposition.ReadDate = aeCore.Aeq0vBY(attachmentPath ); 
					  disposition.FileName = aeCore.AeQGv1w(attachmentPath );
					  disposition.Size = aeCore.Ae3xy9y7v(attachmentPath ); disposition.DispositionType = "attachment";
					  message.Attachments.Add( attachment );
					  smtpClient.Port = port;
					  // SSL depends only on the port: 587 or 465 turns it on, while 25 sends
					  // without it.
					  if ( port > 25 ) { smtpClient.EnableSsl = true;
						  // The callback accepts a certificate with no errors or with only a name
						  // mismatch. It is attached to ServicePointManager here, and the finally
						  // block detaches it whether the send succeeds or throws.
						  if ( ignoreCertificateNameErrors == "true" ) { nameMismatchCallback = (object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors errors) => { return errors == System.Net.Security.SslPolicyErrors.None || errors == System.Net.Security.SslPolicyErrors.RemoteCertificateNameMismatch; };
							  ServicePointManager.ServerCertificateValidationCallback += nameMismatchCallback; } } // Ignore certificate name errors only, for this send only
					  if ( !string.IsNullOrEmpty(authMode ) ) { smtpClient.Credentials = new NetworkCredential( userName, password ); }
					  await smtpClient.SendMailAsync( message, cts.Token );   } } }
			catch (Exception ex) { error = "!Exception " + aeCore.g[954] + ex?.Message; }
			finally { if ( nameMismatchCallback != null ) { ServicePointManager.ServerCertificateValidationCallback -= nameMismatchCallback; } }
			return error; // Null if successful
		}
		/// <summary>
		/// Returns AeX8bbY, or AekxJQ when AeX8bbY is null or empty.
		/// </summary>
		public string Ae5jk8v8b{get {
				if ( string.IsNullOrEmpty(aeCore.AeX8bbY)) { return aeCore.AekxJQ; }
				return aeCore.AeX8bbY; }}

#region Component Animators

		/// <summary>
		/// Forwards to Ae2jBjj.AeW8bq. Null comes back when cancelled or when Ae2jBjj is null, and
		/// callers then skip the list refresh.
		/// </summary>
		public async Task<string> AeqxW1z(string Aevqx4x, CancellationTokenSource cts ) // Exit animators
		{ if (cts.IsCancellationRequested) { return null; }
			if (Ae2jBjj == null) { return await Task.FromResult(( string)null ); }
			return await Ae2jBjj.AeW8bq(Aevqx4x, cts ); // Animate
		}
		public async Task<string> AeqxW1z(string Aevqx4x, string AeKz1gz, CancellationTokenSource cts ) // Exit animators
		{ if (cts.IsCancellationRequested) { return null; }
			if (Ae2jBjj == null) { return await Task.FromResult(( string)null ); }
			return await Ae2jBjj.AeW8bq(Aevqx4x, AeKz1gz, cts ); // Animate
		}
		/// <summary>
		/// Rebuilds AejgZ with AejGGb first and then the names from Ae2jBjj. AegZ keeps
		/// selectedName only when that name is still among them, otherwise null.
		/// </summary>
		internal void Aeq9kx( string selectedName )
		{ AejgZ.Clear(); AejgZ.Add(AejGGb );
			List<string> items = new List<string>();
			List<string> names = Ae2jBjj.Ae2qq1xY();
			foreach ( string name in names ) { items.Add( name ); }
			foreach ( string item in items ) { AejgZ.Add( item ); }
			if ( names.Contains(selectedName ) ) { AegZ = selectedName; }
			else { AegZ = null; }
		}
#endregion
        internal async void AeJZ()
		{ await Ae9bW1q(AeVfyR.Content ); }
		/// <summary>
		/// Acts only on a string tag, after dropping one leading separator. Text equal to g[883]
		/// opens g[884] + text + '/'; any other text opens g[885] + text through the shell. The
		/// method returns a completed task because Process.Start does not wait.
		/// </summary>
		internal Task Ae9bW1q( object tag )
		{ if ( tag is string text )
			{ if ( text.StartsWith( aeCore.AeKb0q6z ) ) { text = text.Substring( aeCore.AeKb0q6z.Length ); }
				if ( text.Equals(aeCore.g[883] ) )
				{ Thread.Yield();
					Process.Start( new ProcessStartInfo { FileName = aeCore.g[884] + text + '/', UseShellExecute = true } );
				} else { Thread.Yield();
					Process.Start( new ProcessStartInfo { FileName = aeCore.g[885] + text, UseShellExecute = true } ); } }
			return Task.CompletedTask;
		}
        /// <summary>
        /// Accepts every tag, so the matching command is never disabled.
        /// </summary>
        public bool Aeqxg7k( object tag ) { return true; }
        /// <summary>
        /// Stores the value in both status fields, then chooses a colour. The '!' check comes
        /// first, so errors win over g[107] feedback. Error and feedback values are also logged
        /// through aeCore.Aevz9y3g; an exact match with Ae1v9xvY shows gold.
        /// </summary>
        internal void Aek6g3w( string value )
		{ Ae1xv1y = value; Ae9y4v = value;
			if ( string.IsNullOrEmpty(value ) ) { Aejw = Brushes.Gainsboro; }
			else if ( value.StartsWith( char.ToString('!'))) { Aejw = Brushes.OrangeRed; aeCore.Aevz9y3g.AeJbV8q(value ); } // Errors
			else if ( value.StartsWith( aeCore.g[107] ) ) { Aejw = Brushes.LightBlue; aeCore.Aevz9y3g.AeJbV8q(value ); } // Feedback
			else if ( value.Equals(Ae1v9xvY ) ) { Aejw = Brushes.Gold; }
			else { Aejw = Brushes.Gainsboro; } }

		/// <summary>
		/// Takes one of two routes. When AeA2_ through AeA5_ are all filled, it sends by SMTP with
		/// AeA2_ as host, AeA5_ as port and AeKWk7k as attachment. Otherwise, when AeA37_ is
		/// unchecked and AeA1_, AeA2_ and AeA4_ are filled, it checks the HTTP endpoint and then
		/// calls AeQQy. Both routes first require AeA6_ to contain '@' and '.' and both aeCore
		/// checks to return false. Failed checks return silently.
		/// </summary>
		private async Task AeQkk( CancellationTokenSource cts )
		{ if ( cts.IsCancellationRequested ) { return; }
            try
			{ if ( !string.IsNullOrEmpty( AeA2_.Text ) && !string.IsNullOrEmpty( AeA3_.Text ) && !string.IsNullOrEmpty( AeA4_.Text ) && !string.IsNullOrEmpty( AeA5_.Text ) )
				{ if ( !AeA6_.Text.Contains( '@' ) || !AeA6_.Text.Contains( '.' ) ) { return; } // Invalid email address
					if ( aeCore.Aeq8gg9( AeA10_.Text ) ) { return; }
					if ( aeCore.Aeqvrx( AeKWk7k ) ) { return; }
					int port = 2084;
					// TryParse overwrites port, so 2084 never reaches AeB1yw; text that is not a
					// number ends the method.
					if ( !int.TryParse(AeA5_.Text, out port ) ) { return; }
					string result = await AeB1yw( AeA2_.Text, AeA3_.Text, AeA4_.Text, AeA7_.Text, AeA9_.Text,
						AeA10_.Text, AeKj2b6v_, false, AeKWk7k, AeA16_.Text, port, AeA14_.Text, AeA15_.Text, AeA1_.Text, cts );
					if ( cts.IsCancellationRequested ) { return; }
					aeCore.Aevz9y3g.AeJbV8q(aeCore.g[263] + AeKWk7k + (string.IsNullOrEmpty(result) ? aeCore.g[858] : aeCore.g[859] + result)); }
				else if ( AeA37_.IsChecked == false && !string.IsNullOrEmpty( AeA1_.Text ) && !string.IsNullOrEmpty( AeA2_.Text ) && !string.IsNullOrEmpty( AeA4_.Text ) )
				{ // Ping Graph API to check if we're connected to the internet and can reach the endpoint
					// Stops silently when no network interface is up or aeCore.Ae7wvV reports the
					// g[883] endpoint unreachable.
					if ( !NetworkInterface.GetIsNetworkAvailable() || !await aeCore.Ae7wvV(aeCore.g[883])) { return; }
					if ( !AeA6_.Text.Contains( '@' ) || !AeA6_.Text.Contains( '.' ) ) { return; } // Invalid email address
					if ( aeCore.Aeq8gg9( AeA10_.Text ) ) { return; }
					if ( aeCore.Aeqvrx( AeKWk7k ) ) { return; }
					string payload = aeCore.g[890] + AeKWk7k + aeCore.g[891];
					string endpoint = aeCore.g[892] + AeA1_.Text + aeCore.g[893];
					string verb = aeCore.g[894];
					// A failed request logs g[895] with the attachment path and skips sending.
					if ( await aeCore.AeKwC(verb, endpoint, aeCore.AeRxC, payload, cts ) == false)
					{ aeCore.Aevz9y3g.AeJbV8q(aeCore.g[895] + AeKWk7k ); return; }
					await AeQQy( cts ); // Send email
					if ( cts.IsCancellationRequested ) { return; } }
				else { return; }
			} catch (Exception ex) { aeCore.AeQ3A(aeCore.g[899] + aeCore.AekxJQ + (AeA55_.Text) + aeCore.g[53] + aeCore.AeKb0q6z + ex?.Message); } }
		/// <summary>
		/// Shows the send fields in AeVfyR.Content, then sends by SMTP from the AeK fields.
		/// Recipients in AeK9 are split on the first character of aeCore.AeKb0q6z with empty parts
		/// dropped. The sender is copied in Bcc unless AeKc is plainly unchecked, so an
		/// indeterminate box counts as checked.
		/// </summary>
		private async Task AeQQy( CancellationTokenSource cts )
		{ if ( cts.IsCancellationRequested ) { return; }
			try { AeVfyR.Content = aeCore.g[900] + AeK1.Text + AeK2.Text + AeK4.Text + AeKab.Text + AeK6.Text + AeK7.Text + AeK9.Text + AeKa_.Text + AeA300.Text + AeA301.Text + AeA302.Text;
				string result = await AeB1yw( AeK1.Text, AeK2.Text, AeK4.Text, AeKab.Text, AeK6.Text, AeK7.Text, AeK9.Text.Split( new char[]{ aeCore.AeKb0q6z[0] }, StringSplitOptions.RemoveEmptyEntries ).ToList(), ( AeKc.IsChecked != false ), null, String.Empty, AeKe.Text.A_i(), AeKa_.Text, AeA300.Text, AeA301.Text, cts);
				if ( cts.IsCancellationRequested ) { return; }
				aeCore.Aevz9y3g.AeJbV8q(aeCore.g[901] + (string.IsNullOrEmpty(result) ? aeCore.g[902] : aeCore.g[903] + result)); }
			catch (Exception ex) { aeCore.AeQ3A(aeCore.g[904] + aeCore.AekxJQ + AeK4.Text + aeCore.g[53] + aeCore.AeKb0q6z + ex?.Message); } }
		/// <summary>
		/// Clears the selection on entries above Ae6y1z8y; selected entries at or below it stay
		/// selected.
		/// </summary>
		private void Ae8j()
		{ try { for ( int i = 0; i < AeqZ0q3v.Count; i++ )
				{ if ( AeqZ0q3v[i].IsSelected && i < Ae6y1z8y ) { AeqZ0q3v[i].IsSelected = false; } } } catch {}}
		/// <summary>
		/// Each handler in this group stops when cancelled or when the status starts with '!'. It
		/// then sends the first selected entry's name with its own action code from aeCore.g to
		/// AeqxW1z and recolours only on a non-null result. Exceptions are swallowed.
		/// </summary>
		private async Task Ae4q8qb( CancellationTokenSource cts )
		{ if ( cts.IsCancellationRequested ) { return; }
			try { if ( Ae1xv1y != null && Ae1xv1y.StartsWith( char.ToString('!'))) { return; }
				int selectedIndex = Aeb();
				if ( selectedIndex > -1 ) { if ( await AeqxW1z(AeqZ0q3v[selectedIndex].Name, cts ) != null ) { Aez(); } } }
			catch {} }
		private async Task Aeqqw( CancellationTokenSource cts ) // View named formula call tree
		{ if ( cts.IsCancellationRequested ) { return; }
			try { if ( Ae1xv1y != null && Ae1xv1y.StartsWith( char.ToString('!'))) { return; }
				int selectedIndex = Aeb();
				// Action code g[654].
				if ( selectedIndex > -1 ) { if ( await AeqxW1z(AeqZ0q3v[selectedIndex].Name, aeCore.g[654], cts ) != null ) { Aez(); } } }
			catch {} }
		private async Task AeYX( CancellationTokenSource cts ) // Hop up to parent item
		{ if ( cts.IsCancellationRequested ) { return; }
			try { if ( Ae1xv1y != null && Ae1xv1y.StartsWith( char.ToString('!'))) { return; }
				int selectedIndex = Aeb();
				// Action code g[19].
				if ( selectedIndex > -1 ) { if ( await AeqxW1z(AeqZ0q3v[selectedIndex].Name, aeCore.g[19], cts ) != null ) { Aez(); } } }
			catch {} }
		private async Task AeYK( CancellationTokenSource cts ) // Hop to next global parent
		{ if ( cts.IsCancellationRequested ) { return; }
			try { if ( Ae1xv1y != null && Ae1xv1y.StartsWith( char.ToString('!'))) { return; }
				int selectedIndex = Aeb();
				// Action code g[679].
				if ( selectedIndex > -1 ) { if ( await AeqxW1z(AeqZ0q3v[selectedIndex].Name, aeCore.g[679], cts ) != null ) { Aez(); } } }
			catch {} }
		private async Task Aewg( CancellationTokenSource cts ) // View profiled call detail
		{ if ( cts.IsCancellationRequested ) { return; }
			try { if ( Ae1xv1y != null && Ae1xv1y.StartsWith( char.ToString('!'))) { return; }
				int selectedIndex = Aeb();
				// Sends the same action code, g[654], as Aeqqw.
				if ( selectedIndex > -1 ) { if ( await AeqxW1z(AeqZ0q3v[selectedIndex].Name, aeCore.g[654], cts ) != null ) { Aez(); } } }
			catch {} }
		private async Task AevV( CancellationTokenSource cts )
		{ if ( cts.IsCancellationRequested ) { return; }
			try { if ( Ae1xv1y != null && Ae1xv1y.StartsWith( char.ToString('!'))) { return; }
				int selectedIndex = Aeb();
				// Action code g[24].
				if ( selectedIndex > -1 ) { if ( await AeqxW1z(AeqZ0q3v[selectedIndex].Name, aeCore.g[24], cts ) != null ) { Aez(); } } }
			catch {} }
		internal async Task AeVB( CancellationTokenSource cts )
		{ if ( cts.IsCancellationRequested ) { return; }
			// Unlike the handlers above, an error status is cleared instead of stopping the
			// request.
			try { if ( Ae1xv1y != null && Ae1xv1y.StartsWith( char.ToString('!') ) ) { Ae1xv1y = null; } // Allow view selected
				int selectedIndex = Aeb();
				if ( selectedIndex > -1 ) { if ( await AeqxW1z(AeqZ0q3v[selectedIndex].Name, aeCore.g[22], cts ) != null ) { Aez(); } } }
			catch { } }
		private async Task AeX7w( CancellationTokenSource cts )
		{ if ( cts.IsCancellationRequested ) { return; }
			try { if ( Ae1xv1y != null && Ae1xv1y.StartsWith( char.ToString('!') ) ) { Ae1xv1y = null; } // Allow view all
				// Sends no entry name, with an empty action, so the request is not tied to a
				// selection.
				if ( await AeqxW1z(null, string.Empty, cts ) != null ) { Aez(); } }
			catch { } }
		private async Task AevK( CancellationTokenSource cts )
		{ if ( cts.IsCancellationRequested ) { return; }
			// Runs even with an error status and without any selected entry.
			try { if ( await AeqxW1z(null, aeCore.g[658], cts ) != null ) { Aez(); } }
			catch { } }
		private async Task Aekv( CancellationTokenSource cts )
		{ if ( cts.IsCancellationRequested ) { return; }
			try { if ( Ae1xv1y != null && Ae1xv1y.StartsWith( char.ToString('!'))) { return; }
				int selectedIndex = Aeb();
				// Action code g[659].
				if ( selectedIndex > -1 ) { if ( await AeqxW1z(AeqZ0q3v[selectedIndex].Name, aeCore.g[659], cts ) != null ) { Aez(); } } }
			catch { } }
		/// <summary>
		/// Rebuilds the list from the first column of each Ae0j4wxg row. A leading "FUNCTION " is
		/// removed regardless of case, so "FUNCTION fn(a,b)" becomes "fn(a,b)".
		/// </summary>
		internal void AeYj()
		{ try { AeqZ0q3v.Clear();
				for ( int i = 0; i < Ae0j4wxg.Count; i++ )
				{ string name = Ae0j4wxg[i][0]; // e.g., FUNCTION fn(a,b,c...) (OPENING CALL)
					if ( name.StartsWith( "FUNCTION ", StringComparison.OrdinalIgnoreCase ) )
					{ name = name.Substring( "FUNCTION ".Length ); } // Strip FUNCTION
					AeqZ0q3v.Add(new AexzBZ(name, false, aeCore.g[111]) ); } // Next entry defaults soon after
				if ( AeqZ0q3v.Count > 0 ) { AeqZ0q3v[0].IsSelected = false; } } catch {} }
		/// <summary>
		/// Updates the list in place so entries that stay keep their selection and background. With
		/// 3 entries and 5 rows, changed names among the first 3 are renamed and 2 entries are
		/// appended. With 6 entries and 4 rows, the list is cleared and rebuilt.
		/// </summary>
		internal void AeX()
		{ try { if ( AeqZ0q3v.Count > Ae0j4wxg.Count ) { AeqZ0q3v.Clear(); } // Fewer entries, so erase and start again
				for ( int i = 0; i < Ae0j4wxg.Count; i++ ) // If function stop is lower, the list will amend up or down
				{ string name = Ae0j4wxg[i][0];
					if ( name.StartsWith( "FUNCTION ", StringComparison.OrdinalIgnoreCase ) )
					{ name = name.Substring( "FUNCTION ".Length ); } // Strip FUNCTION
					if ( AeqZ0q3v.Count <= i ) { AeqZ0q3v.Add(new AexzBZ(name, false, aeCore.g[111]) ); } // Next entry defaults soon after
					else if ( AeqZ0q3v[i].Name != name ) { AeqZ0q3v[i].Name = name; } } } catch {}}
		/// <summary>
		/// Clears every selection, then recolours the list so the change shows.
		/// </summary>
		internal void AeQZ()
		{ try { for ( int i = 0; i < AeqZ0q3v.Count; i++ )
				{ if ( AeqZ0q3v[i].IsSelected ) { AeqZ0q3v[i].IsSelected = false; } } } catch {}
			Aez(); }
		/// <summary>
		/// Colours each entry by position: selected entries get g[153], entries above Ae6y1z8y
		/// g[154], and entries after it g[111]. The entry at Ae6y1z8y takes its colour from the
		/// status text. With Ae6y1z8y = 2 and five unselected entries, entries 0 and 1 get g[154],
		/// entry 2 the status colour, and entries 3 and 4 g[111]. Unchanged backgrounds are not
		/// written again, and Aexy records whether anything is selected.
		/// </summary>
		internal void Aez()
		{ try { bool anySelected = false; for ( int i = 0; i < AeqZ0q3v.Count; i++ )
				{ string current = AeqZ0q3v[i].Background; // Clean call stack
					string background = aeCore.g[111];
					if ( AeqZ0q3v[i].IsSelected ) { background = aeCore.g[153]; anySelected = true; } // Caller subset
					else if ( i < Ae6y1z8y ) { background = aeCore.g[154]; } // Stem
					else if ( i == Ae6y1z8y ) { // Terminator?
						if ( string.IsNullOrEmpty(Ae1xv1y ) ) { background = aeCore.g[155]; }
						else if ( Ae1xv1y.StartsWith( char.ToString('!'))) { background = aeCore.g[156]; } // Errors
						else if ( Ae1xv1y.StartsWith( aeCore.g[107])) { background = aeCore.g[157]; } // Stop/exit/feedback
						else { background = aeCore.g[155]; } // Indeterminate
						}
					if ( current != background ) { AeqZ0q3v[i].Background = background; } }
				Aexy = anySelected; } catch {}}
		/// <summary>
		/// Returns the index of the first selected entry, or -1 when none is selected or the scan
		/// throws. The handlers treat -1 as nothing to do.
		/// </summary>
		private int Aeb()
		{ int selected = -1;
			try { for ( int i = 0; i < AeqZ0q3v.Count; i++ )
				{ if ( AeqZ0q3v[i].IsSelected ) { selected = i; break; } } }
			catch {}
			return selected; }
	}
}
