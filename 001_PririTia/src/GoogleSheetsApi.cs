/*
 * Wraps four Google Sheets REST calls (read a spreadsheet, batchUpdate, clear a values range, put
 * a values range) as async methods that return the reply text, or a string such as "!Exception …"
 * or "!Error …" that callers detect with StartsWith('!'). The higher-level helpers build their
 * JSON bodies by hand and send them through BatchUpdateAsync or UpdateValuesAsync, so token
 * lookup, sending and exception capture happen in one place per call. UploadTableAsync chains them
 * in a fixed order: grow the sheet, clear old data, write the header, write data chunks and their
 * formulas, then send number and date format requests. Most methods check the shared
 * CancellationTokenSource before and after each await and return g[48] when it has been triggered.
 */
using System;
using System.Text.Json;
using System.Text;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Threading;
using System.Globalization;
namespace PririTia {
	/// <summary>
	/// Holds only static members; apart from SpreadsheetsBaseUrl there is no shared state, so calls
	/// depend on each other only through the spreadsheet itself.
	/// </summary>
	class GoogleSheetsApi {
		
// Base URL of the Google Sheets API spreadsheets resource
internal static String SpreadsheetsBaseUrl = "https://sheets.googleapis.com/v4/spreadsheets/";

// Reads a spreadsheet, optionally limited to a range and to selected fields
internal static async Task<string> GetSpreadsheetAsync(String tokenId, string id, string range, string fields, CancellationTokenSource cts) {
	 
	// Cancellation before any work returns null, while cancellation after the URL is built returns
	// g[48]; a caller can receive either.
	if(cts.IsCancellationRequested)   // bail out if cancelled
    return null;
	string result = null;
	try {
		String method = "GET";
		StringBuilder url = new StringBuilder(SpreadsheetsBaseUrl);
		url.Append(id);
		// The URL is SpreadsheetsBaseUrl, the id, then g[1291] plus Aek8kK5y; the optional range
		// and fields parts follow this suffix.
		url.Append(raldaDex.g[1291]+raldaDex.Aek8kK5y);

		// The range goes through UrlEncode with true as the second argument; fields is appended
		// exactly as the caller passes it.
		if (!String.IsNullOrEmpty(range))
			url.Append(raldaDex.g[1292]).Append(raldaDex.UrlEncode(range, true));
		if (!String.IsNullOrEmpty(fields))
			url.Append(raldaDex.g[1293]).Append(fields);

		if(cts.IsCancellationRequested)   // bail out if cancelled
    		return raldaDex.g[48];

		// A token is fetched on every call, passing false as the second argument;
		// ConfigureAwait(false) means the continuation need not resume on the caller's context.
		String token = await GoogleAccountStore.GetTokenAsync(tokenId, false, cts).ConfigureAwait(false);
		if(cts.IsCancellationRequested)   // bail out if cancelled
    		return raldaDex.g[48];

		// An empty token stops before any request is sent, and the message carries the tokenId
		// after MessageSeparator.
		if (String.IsNullOrEmpty(token)) {
			result = raldaDex.g[1272] + raldaDex.MessageSeparator + tokenId;
			return result;
		}
		// No body is sent for the GET; the reply string from SendRequestAsync becomes the result
		// as is, with true, 100 and g[1294] as its remaining arguments.
		result = await raldaDex.SendRequestAsync(method, url.ToString(), token, null, "application/json", null, true, 100, raldaDex.g[1294], cts).ConfigureAwait(false);
		if(cts.IsCancellationRequested)   // bail out if cancelled
    		return raldaDex.g[48];

		// An empty reply is swapped for g[1295], so the success path does not hand back an empty
		// string.
		if (String.IsNullOrEmpty(result))
			result = raldaDex.g[1295];

	} catch (Exception ex) {
		// Exceptions are not rethrown; they become a "!Exception" string with g[1296] and the
		// exception message, which callers catch with StartsWith('!').
		result = "!Exception " + raldaDex.g[1296] + raldaDex.MessageSeparator + ex?.Message;
	}
	return result;
}

// Sends spreadsheets/<id>:batchUpdate, returning results string
internal static async Task<string> BatchUpdateAsync(String tokenId, string id, StringBuilder body, CancellationTokenSource cts) {
	 
	// Follows the same steps as GetSpreadsheetAsync, but it POSTs a JSON body to the id plus
	// g[1297], with no range or fields.
	if(cts.IsCancellationRequested)   // bail out if cancelled
    return null;
	string result = null;
	try {
		String method = "POST";
		StringBuilder url = new StringBuilder(SpreadsheetsBaseUrl);
		url.Append(id);
		url.Append(raldaDex.g[1297]);
		
		if(cts.IsCancellationRequested)   // bail out if cancelled
    		return raldaDex.g[48];

		String token = await GoogleAccountStore.GetTokenAsync(tokenId, false, cts).ConfigureAwait(false);
		if(cts.IsCancellationRequested)   // bail out if cancelled
    		return raldaDex.g[48];

		if (String.IsNullOrEmpty(token)) {
			result = raldaDex.g[1272] + raldaDex.MessageSeparator + tokenId;
			return result;
		}
		// The body is turned into text only here, so the caller must finish building it before
		// calling.
		result = await raldaDex.SendRequestAsync(method, url.ToString(), token, null, "application/json", body.ToString(), true, 100, raldaDex.g[1298], cts).ConfigureAwait(false);
		if(cts.IsCancellationRequested)   // bail out if cancelled
    		return raldaDex.g[48];

		if (String.IsNullOrEmpty(result))
			result = raldaDex.g[1295];

	} catch (Exception ex) {
		// g[1299] marks exceptions that come from this method.
		result = "!Exception " + raldaDex.g[1299] + raldaDex.MessageSeparator + ex?.Message;
	}
	return result;
}

// Clears the values of a range on the target spreadsheet
internal static async Task<string> ClearValuesAsync(String tokenId, string id, string range, CancellationTokenSource cts) {
	 
	// Returns null when already cancelled; every later cancellation point returns g[48].
	if(cts.IsCancellationRequested)   // bail out if cancelled
    return null;
	string result = null;
	try {
		String method = "POST";
		StringBuilder url = new StringBuilder(SpreadsheetsBaseUrl);
		url.Append(id);
		// The encoded range sits between g[1300] and g[1301], followed by the same g[1291] plus
		// Aek8kK5y suffix that GetSpreadsheetAsync uses.
		url.Append(raldaDex.g[1300]).Append(raldaDex.UrlEncode(range, true));
		
		url.Append(raldaDex.g[1301]);
		url.Append(raldaDex.g[1291]+raldaDex.Aek8kK5y);

		if(cts.IsCancellationRequested)   // bail out if cancelled
    		return raldaDex.g[48];

		String token = await GoogleAccountStore.GetTokenAsync(tokenId, false, cts).ConfigureAwait(false);
		if(cts.IsCancellationRequested)   // bail out if cancelled
    		return raldaDex.g[48];

		if (String.IsNullOrEmpty(token)) {
			result = raldaDex.g[1272] + raldaDex.MessageSeparator + tokenId;
			return result;
		}
		result = await raldaDex.SendRequestAsync(method, url.ToString(), token, null, "application/json", null, true, 100, raldaDex.g[1302], cts).ConfigureAwait(false);
		if(cts.IsCancellationRequested)   // bail out if cancelled
    		return raldaDex.g[48];

		if (String.IsNullOrEmpty(result))
			result = raldaDex.g[1295];

	} catch (Exception ex) {
		result = "!Exception " + raldaDex.g[1303] + raldaDex.MessageSeparator + ex?.Message;
	}
	// The checks repeat after the try block, so even an exception string is replaced by g[48] when
	// cancellation was requested meanwhile.
	if(cts.IsCancellationRequested)   // bail out if cancelled
    	return raldaDex.g[48];
	else if (String.IsNullOrEmpty(result))
		return raldaDex.g[1295];
	return result;
}

// Writes values to a range of the target spreadsheet (PUT), either raw or as entered by a user
internal static async Task<string> UpdateValuesAsync(String tokenId, string id, string range, StringBuilder body, bool raw, CancellationTokenSource cts) {
	 
	if(cts.IsCancellationRequested)   // bail out if cancelled
    return null;
	string result = null;
	try {
		String method = "PUT";
		StringBuilder url = new StringBuilder(SpreadsheetsBaseUrl);
		url.Append(id);
		url.Append(raldaDex.g[1300]).Append(raldaDex.UrlEncode(range, true));
		// raw picks g[1304] or g[1305]; the callers that write formulas pass false, and those
		// writing plain values pass true.
		if (raw)
			url.Append(raldaDex.g[1304]);
		else
			url.Append(raldaDex.g[1305]);
		url.Append(raldaDex.g[1306]);
		// This URL ends with g[1262] plus Aek8kK5y, not the g[1291] suffix of the read and clear
		// URLs.
		url.Append(raldaDex.g[1262]+raldaDex.Aek8kK5y);

		if(cts.IsCancellationRequested)   // bail out if cancelled
    		return raldaDex.g[48];

		String token = await GoogleAccountStore.GetTokenAsync(tokenId, false, cts).ConfigureAwait(false);
		if(cts.IsCancellationRequested)   // bail out if cancelled
    		return raldaDex.g[48];

		if (String.IsNullOrEmpty(token)) {
			result = raldaDex.g[1272] + raldaDex.MessageSeparator + tokenId;
			return result;
		}
		result = await raldaDex.SendRequestAsync(method, url.ToString(), token, null, "application/json", body.ToString(), true, 100, raldaDex.g[1307], cts).ConfigureAwait(false);
		if(cts.IsCancellationRequested)   // bail out if cancelled
    		return raldaDex.g[48];

		if (String.IsNullOrEmpty(result))
			result = raldaDex.g[1295];

	} catch (Exception ex) {
		result = "!Exception " + raldaDex.g[1308] + raldaDex.MessageSeparator + ex?.Message;
	}
	// As in ClearValuesAsync, cancellation seen after the try block replaces any result, including
	// an exception string.
	if(cts.IsCancellationRequested)   // bail out if cancelled
    	return raldaDex.g[48];
	else if (String.IsNullOrEmpty(result))
		return raldaDex.g[1295];
	return result;
}

// Adds a new sheet and returns its sheet id, or an error string starting with '!'
internal static async Task<string> AddSheetAsync(String tokenId, string id, string sheetName, Boolean hidden, CancellationTokenSource cts) {
	 	
	if(cts.IsCancellationRequested)   // bail out if cancelled
    return null;
	// Sheet names starting with ᴁ skip the Ae5vj1jK.AeJ3y3jJ call; UploadTableAsync uses the same
	// test before most of its AeJ3y3jJ calls.
	if (!sheetName.StartsWith("ᴁ"))
		raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[1309] + sheetName);

	string result = null;
	try {
		StringBuilder body = new StringBuilder();
		body.Append("{\"requests\":[");
		body.Append("{\"addSheet\":{\"properties\":{\"title\":\"");
		// The title is escaped for JSON, so a quote or backslash in the name stays part of it.
		body.Append(JsonEncodedText.Encode(sheetName).ToString());
		// When hidden is set, the property goes out as the JSON string "true"; otherwise it is
		// left out of the properties.
		if (hidden)    
			body.Append("\",\"hidden\":\"true\"}}}");
		else
			body.Append("\"}}}");
		body.Append("], \"includeSpreadsheetInResponse\":false}");

		// Token handling, sending and exception capture happen inside BatchUpdateAsync; this
		// method only reads its reply text.
		result = await BatchUpdateAsync(tokenId, id, body, cts);

		if(cts.IsCancellationRequested)   // bail out if cancelled
	    result = raldaDex.g[48];

		// An empty reply becomes "!Error" plus g[1310], and a reply already starting with '!' is
		// passed through unchanged.
		if (String.IsNullOrEmpty(result))
			return "!Error " + raldaDex.g[1310];
		if (result.StartsWith(char.ToString('!')))
			return result;

		// The id is cut from the raw reply without JSON parsing: the text after the first
		// "sheetId": up to the next comma, trimmed. For example, a reply containing "sheetId":
		// 12345, "title" yields "12345".
		if (result.Contains("\"sheetId\":")) {
			result = result.Substring(result.IndexOf("\"sheetId\":") + "\"sheetId\":".Length)?.Split(',')[0]?.Trim();
			return result;
		}
		// A reply without "sheetId": counts as failure and is returned behind an "!Error " prefix.
		return "!Error " + result;

	} catch (Exception ex) {
		result = "!Exception " + raldaDex.g[1311] + raldaDex.MessageSeparator + ex?.Message;
	}
	return result;
}

// Removes a column
internal static async Task<string> DeleteColumnAsync(String tokenId, string id, string sheetId, int columnIndex, CancellationTokenSource cts) {
	 
	if(cts.IsCancellationRequested)   // bail out if cancelled
    return null;
	string result = null;
	try {
		StringBuilder body = new StringBuilder();
		body.Append("{\"requests\":[");
		// sheetId is written inside quotes, so it is sent as a JSON string.
		body.Append("{\"deleteDimension\":{\"range\":{\"sheetId\":\"");
		body.Append(sheetId);
		
		body.Append("\",\"dimension\":\"COLUMNS\",\"startIndex\":");
		// The range is zero-based and half-open. columnIndex 3 gives startIndex 3 and endIndex 4,
		// which removes exactly one column; InvariantCulture keeps the digits free of group
		// separators.
		body.Append(columnIndex.ToString(CultureInfo.InvariantCulture));
		body.Append(",\"endIndex\":");
		body.Append((columnIndex+1).ToString(CultureInfo.InvariantCulture));
		body.Append(raldaDex.g[1312]);
		body.Append("], \"includeSpreadsheetInResponse\":false}");

		result = await BatchUpdateAsync(tokenId, id, body, cts);

		// The reply of BatchUpdateAsync is returned unchanged, unless cancellation turns it into
		// g[48].
		if(cts.IsCancellationRequested)   // bail out if cancelled
	    	result = raldaDex.g[48];
	} catch (Exception ex) {
		result = "!Exception " + raldaDex.g[1313] + raldaDex.MessageSeparator + ex?.Message;
	}
	return result;
}

// Removes a sheet entirely
internal static async Task<string> DeleteSheetAsync(String tokenId, string id, string sheetId, CancellationTokenSource cts) {
	if(cts.IsCancellationRequested)   // bail out if cancelled
    	return null;
	string result = null;
	try {
		StringBuilder body = new StringBuilder();
		body.Append("{\"requests\":[");
		// Like DeleteColumnAsync, it quotes the sheet id and returns the batch reply unchanged.
		body.Append("{\"deleteSheet\":{\"sheetId\":\"");
		body.Append(sheetId);
		body.Append("\"}}");
		body.Append("], \"includeSpreadsheetInResponse\":false}");

		result = await BatchUpdateAsync(tokenId, id, body, cts);

		if(cts.IsCancellationRequested)   // bail out if cancelled
    		result = raldaDex.g[48];
	} catch (Exception ex) {
		result = "!Exception " + raldaDex.g[1314] + raldaDex.MessageSeparator + ex?.Message;
	}
	return result;
}

// Sets a string value on a single cell
internal static async Task<string> SetStringValueAsync(String tokenId, string id, string sheetName, string cell, string value, CancellationTokenSource cts) {
	 	if(cts.IsCancellationRequested)   // bail out if cancelled
    	return null;
	// The body is one column holding one cell. JsonSerializer quotes and escapes the text, and a
	// null value is sent as JSON null.
	StringBuilder body = new StringBuilder();
	body.Append("{\"majorDimension\":\"COLUMNS\"");
	body.Append(",\"values\":["); // rows
	
	body.Append('[');
	// row
	{
		// cell
		body.Append(JsonSerializer.Serialize(value));
		
	} // end column loop
	body.Append(']').Append(',');
	
	body.Append(']').Append('}');

	// The range is sheetName, '!', then cell, with the sheet name unquoted. raw is true here,
	// while SetFormulaValueAsync passes false for the same body shape.
	string result = await UpdateValuesAsync(tokenId, id, sheetName + '!' + cell, body, true, cts);

	if(cts.IsCancellationRequested)   // bail out if cancelled
    	return raldaDex.g[48];
	return result;
}

// Sets a value on a single cell as if entered by a user (formulas are evaluated)
internal static async Task<string> SetFormulaValueAsync(String tokenId, string id, string sheetName, string cell, string value, CancellationTokenSource cts) {
	 
	if(cts.IsCancellationRequested)   // bail out if cancelled
    	return null;
	StringBuilder body = new StringBuilder();
	body.Append("{\"majorDimension\":\"COLUMNS\"");
	body.Append(",\"values\":[["); // rows
	body.Append(JsonSerializer.Serialize(value));
	// The same g[1315] also ends the header body in UploadTableAsync.
	body.Append(raldaDex.g[1315]);

	string result = await UpdateValuesAsync(tokenId, id, sheetName + '!' + cell, body, false, cts);

	if(cts.IsCancellationRequested)   // bail out if cancelled
    	return raldaDex.g[48];
	return result;
}

// Sets a number on a single cell
internal static async Task<string> SetNumberValueAsync(String tokenId, string id, string sheetName, string cell, Double value, CancellationTokenSource cts) {
	 
	if(cts.IsCancellationRequested)   // bail out if cancelled
    	return null;
	// JsonSerializer writes a double with a decimal point in any culture, so 1234.5 is sent as
	// 1234.5. NaN or infinity makes Serialize throw, and since this method has no try block the
	// exception reaches the caller.
	StringBuilder body = new StringBuilder();
	body.Append("{\"majorDimension\":\"COLUMNS\"");
	body.Append(",\"values\":["); // rows
	
	body.Append('[');
	// row
	{
		// cell
		body.Append(JsonSerializer.Serialize(value));
		
	} // end column loop
	body.Append(']').Append(',');
	
	body.Append(']').Append('}');

	string result = await UpdateValuesAsync(tokenId, id, sheetName + '!' + cell, body, true, cts);

	if(cts.IsCancellationRequested)   // bail out if cancelled
    	return raldaDex.g[48];
	return result;
}

// Sets a date (as an OLE automation date) on a single cell
internal static async Task<string> SetDateValueAsync(String tokenId, string id, string sheetName, string cell, DateTime value, CancellationTokenSource cts) {
	 
	if(cts.IsCancellationRequested)   // bail out if cancelled
    	return null;
	// The date is sent as its OLE automation serial: days since 30 December 1899, with the time as
	// a fraction. Noon on 1 January 1900 becomes 2.5.
	StringBuilder body = new StringBuilder();
	body.Append("{\"majorDimension\":\"COLUMNS\"");
	body.Append(",\"values\":["); // rows
	
	body.Append('[');
	// row
	{
		// cell
		body.Append(JsonSerializer.Serialize((Double)(value.ToOADate())));
		
	} // end column loop
	body.Append(']').Append(',');
	
	body.Append(']').Append('}');

	string result = await UpdateValuesAsync(tokenId, id, sheetName + '!' + cell, body, true, cts);
	if(cts.IsCancellationRequested)   // bail out if cancelled
    	return raldaDex.g[48];
	return result;
}


// Uploads a table to a sheet: grows the sheet, clears old data, writes header, data and formulas, then formats number and date columns
internal static async Task<string> UploadTableAsync(String tokenId, string id, string sheetName, string sheetId, int startColumn, int startRow, int lastColumn, int lastRow, int existingColumns, int existingRows, bool noHeader, bool reservedFlag1, bool noFormat, bool clearSheet, aeTable table, bool reservedFlag2, bool columnar, string dateFormat, CancellationTokenSource cts) {
	// Cancellation at entry returns g[48] here, not the null returned by the smaller helpers.
	if(cts.IsCancellationRequested)   // bail out if cancelled
	    return raldaDex.g[48];
	
	if (!sheetName.StartsWith("ᴁ"))
		raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[1316] + sheetName + '!' + raldaDex.Ae6jwK2w(startColumn) + startRow);
	String result = null;

	// rowCount and columnCount start from the table and may be lowered by the limits below; every
	// later loop, clear and format uses the lowered values.
	int rowCount = table.RowCount; // rows
	int columnCount = table.ColumnNames.Count; // cols
	int headerRows = 0; // if header this will be added
	if (!noHeader)
		headerRows = 1;
	Boolean truncated = false;
	// The column limit applies to how far the written block reaches across the sheet. In columnar
	// mode the table rows plus the header become columns: startColumn 3, 18,300 rows and a header
	// give 2+18300+1 = 18303, which exceeds 18287, so rowCount drops to 18287−2−1 = 18284 and
	// truncated is set.
	int maxColumns = 18287;
	if (columnar) {
		if (((startColumn-1) + rowCount + headerRows) > maxColumns) {
			rowCount = maxColumns - (startColumn-1) - headerRows;
			truncated = true;
		}
	} else {
		if (((startColumn-1) + columnCount) > maxColumns) {
			columnCount = maxColumns - (startColumn-1);
			truncated = true;
		}
	}
	// The cell budget counts the whole rectangle from the first cell, including the blank rows and
	// columns before the start. Row-wise example: startRow 1, startColumn 1, 10 columns, a header
	// and 1,200,000 rows give 1,200,001 × 10 cells, over the limit, so rowCount becomes
	// 10,000,000/10 − 0 − 1 = 999,999.
	int maxCells = 10000000; // cell limit of a spreadsheet
	if (columnar) {
		// In columnar mode the rectangle is startColumn−1+rowCount wide and startRow−1+columnCount
		// tall, and it is columnCount that gets cut.
		if ((((startColumn-1) + rowCount) * ((startRow-1) + columnCount)) > maxCells) {
			columnCount = (maxCells / ((startColumn-1) + rowCount)) - (startRow-1);
			truncated = true;
		}
	} else {
		if (((startRow-1) + rowCount + headerRows) * ((startColumn-1) + columnCount) > maxCells) {
			rowCount = (maxCells / ((startColumn-1) + columnCount)) - (startRow-1) - headerRows;
			truncated = true;
		}
	}

	// Add rows/columns as needed
	int extraColumns = (startColumn-1) + columnCount - existingColumns + 2;
	// Both counts ask for 2 more than needed, and only positive counts send an appendDimension
	// request. For example, startColumn 1, 5 columns and 26 existing columns give 0+5−26+2 = −19,
	// so no columns are appended.
	int extraRows = (startRow-1) + rowCount + headerRows - existingRows + 2;
	if(extraColumns > 0) {
		raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[1317]);
		StringBuilder body = new StringBuilder();
		body.Append("{\"requests\":[");
		// Here sheetId is appended unquoted, as a JSON number, unlike the quoted form in
		// DeleteColumnAsync and DeleteSheetAsync.
		body.Append("{\"appendDimension\":{\"sheetId\":").Append(sheetId);
		body.Append(", \"dimension\": \"COLUMNS\", \"length\": ").Append(extraColumns.ToString(CultureInfo.InvariantCulture));
		body.Append(raldaDex.g[224]);
		body.Append("], \"includeSpreadsheetInResponse\":false}");
		result = await BatchUpdateAsync(tokenId, id, body, cts);
		// An append reply starting with '!' stops the upload before anything is cleared or
		// written.
		if(result.StartsWith(char.ToString('!')))
			return result;
	}
	if(extraRows > 0) {
		raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[1318]);
		StringBuilder body = new StringBuilder();
		body.Append("{\"requests\":[");
		body.Append("{\"appendDimension\":{\"sheetId\":").Append(sheetId);
		body.Append(", \"dimension\": \"ROWS\", \"length\": ").Append(extraRows.ToString(CultureInfo.InvariantCulture));
		body.Append(raldaDex.g[224]);
		body.Append("], \"includeSpreadsheetInResponse\":false}");
		result = await BatchUpdateAsync(tokenId, id, body, cts);
		if(result.StartsWith(char.ToString('!')))
			return result;
	}
	if(String.IsNullOrEmpty(dateFormat))
		dateFormat = "yyyy-MM-dd"; // default date format
	// The empty-name check runs only after the appends, which address the sheet by sheetId rather
	// than by name.
	if(String.IsNullOrEmpty(sheetName))
		return raldaDex.g[638];

	// Clear old data
	String cellOrSheetId = null;
	// cellOrSheetId first holds the bottom-right cell of the old data, built from lastColumn and
	// lastRow, to close the clear ranges. It is then reset and later reused for the numeric sheet
	// id found by title. clearSheet empties the whole sheet by passing its bare name as the range.
	if (clearSheet) {
		String clearResult = await ClearValuesAsync(tokenId, id, sheetName, cts);
		if(clearResult.StartsWith(char.ToString('!')))
			return clearResult;
	} else {
		cellOrSheetId = raldaDex.Ae6jwK2w(lastColumn) + lastRow;
		// The size of the new block depends on orientation: columnar puts the table rows plus the
		// header across and the table columns down.
		int sheetWidth = columnar ? rowCount + headerRows : columnCount;
		int sheetHeight = columnar ? columnCount : rowCount + headerRows;
		// Old data right of the new block is cleared from the block's last column to the old
		// corner. Because clearing runs before any write, that overlapping last column is filled
		// again by the data writes below.
		if((startColumn + sheetWidth - 1) < lastColumn) {
			String fromCell = raldaDex.Ae6jwK2w(startColumn+sheetWidth-1) + startRow;
			String clearRange = sheetName + '!' + fromCell + ':' + cellOrSheetId;
			// Clear the columns right of the new data
			String clearResult = await ClearValuesAsync(tokenId, id, clearRange, cts);
			if(clearResult.StartsWith(char.ToString('!')))
				return clearResult;
		}
		// Likewise, rows below the new block are cleared from the block's last row in startColumn
		// down to the old corner.
		if((startRow + sheetHeight - 1) < lastRow) {
			String fromCell = raldaDex.Ae6jwK2w(startColumn) + (startRow + sheetHeight - 1);
			String clearRange = sheetName + '!' + fromCell + ':' + cellOrSheetId;
			// Clear the rows below the new data
			String clearResult = await ClearValuesAsync(tokenId, id, clearRange, cts);
			if(clearResult.StartsWith(char.ToString('!')))
				return clearResult;
		}
		cellOrSheetId = null;
	}

	if(cts.IsCancellationRequested)   // bail out if cancelled
    	return raldaDex.g[48];

	// Add data
	int rowOffset = startRow - 1; // row
	int columnOffset = startColumn - 1; // column
	string range = sheetName + '!' + raldaDex.Ae6jwK2w(columnOffset+1) + (rowOffset+1);
	// Do header row
	if (!noHeader) {
		if(!sheetName.StartsWith("ᴁ"))
			raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[1319]);
		StringBuilder header = new StringBuilder();
		// Columnar sends the header with majorDimension COLUMNS, so the labels run down the first
		// column; row-wise sends them across the first row.
		if (columnar) {
			header.Append("{\"majorDimension\":").Append("\"COLUMNS\"");
			columnOffset++;
		} else {
			header.Append("{\"majorDimension\":").Append("\"ROWS\"");
			rowOffset++;
		}
		header.Append(",\"values\":[[");
		// Labels come from GetColumnLabel for the possibly truncated columnCount, and each is
		// JSON-serialized so that quotes in a label are escaped.
		for (int column = 0; column < columnCount; column++) {
			String columnName = table.GetColumnLabel(column);
			if (column > 0)
				header.Append(',');
			header.Append(JsonSerializer.Serialize(columnName));
		}
		header.Append(raldaDex.g[1315]);
		// The header is written raw, so labels are not parsed by the sheet.
		String headerResult = await UpdateValuesAsync(tokenId, id, range, header, true, cts);
		if(cts.IsCancellationRequested)   // bail out if cancelled
    		return raldaDex.g[48];
		if(headerResult.StartsWith(char.ToString('!')))
			return headerResult;
	}

	// Main push loop
	int remaining;
	int chunk;
	int offset;
	List<int> numberColumns;
	List<int> dateColumns;
	List<Tuple<int, int>> chunks;
	if (columnar) {
		// Columnar: table rows are written as sheet columns
		remaining = rowCount; // total rows
		// Data goes out in PUTs of at most 35,000 table rows; 80,000 rows are sent as 35,000,
		// 35,000 and then 10,000.
		chunk = rowCount; // rows
		if (chunk > 35000)
			chunk = 35000;
		cellOrSheetId = null;
		// The numeric id used by the format requests is found by matching the title through
		// GetSheetIdsAsync, not taken from the sheetId parameter; with no match it stays null.
		Dictionary<string, string> sheets = await GetSheetIdsAsync(tokenId, id, cts);
		foreach (String key in sheets.Keys) {
			if (sheets[key] == sheetName) {
				cellOrSheetId = key;
				break;
			}
		}
		numberColumns = new List<int>();
		dateColumns = new List<int>();
		chunks = new List<Tuple<int, int>>();
		offset = 0;
		while (remaining > 0) {
			// Stop now if thread is cancelled.
			if (cts.IsCancellationRequested)   // bail out if cancelled
		    	return raldaDex.g[48];
			if (chunk > remaining)
				chunk = remaining;
			range = sheetName + '!' + raldaDex.Ae6jwK2w(columnOffset+1) + (rowOffset+1);
			List<int> formulaColumns = new List<int>();
			StringBuilder body = new StringBuilder();
			// Columnar data uses majorDimension ROWS: each inner array is one table column laid
			// along a sheet row, so each table row becomes a sheet column.
			body.Append("{\"majorDimension\":\"ROWS\"");
			body.Append(",\"values\":[");
			for (int column = 0; column < columnCount; column++) {
				// Stop now if thread is cancelled.
				if (cts.IsCancellationRequested)   // bail out if cancelled
		    		return raldaDex.g[48];
				if (table.ColumnTypeCodes.ContainsKey(column)) {
					// By the arrays each branch reads, code 1 is text, 2 number, 3 date and 10
					// formula. A column with no type code adds no array to the body.
					if (table.ColumnTypeCodes[column] == 1) {
						string[] texts = table.TextData[column];
						body.Append('[');
						for (int row = offset; row < offset + chunk; row++) {
							if (row > offset)
								body.Append(',');
							// Null text is sent as an empty string, while null numbers and dates
							// are sent as 0.
							if (texts[row] != null)
								body.Append(JsonSerializer.Serialize(texts[row]));
							else
								body.Append('\"').Append('\"');
						}
						body.Append(']').Append(',');
					} else if (table.ColumnTypeCodes[column] == 2) {
						numberColumns.Add(column);
						Double?[] numbers = table.NumberData[column];
						body.Append('[');
						for (int row = offset; row < offset + chunk; row++) {
							if (row > offset)
								body.Append(',');
							if (numbers[row] == null)
								body.Append('0');
							else
								body.Append((numbers[row])?.ToString(CultureInfo.InvariantCulture));
						}
						body.Append(']').Append(',');
					} else if (table.ColumnTypeCodes[column] == 3) {
						dateColumns.Add(column);
						DateTime?[] dates = table.DateData[column];
						body.Append('[');
						for (int row = offset; row < offset + chunk; row++) {
							if (row > offset)
								body.Append(',');
							if (dates[row] == null)
								body.Append('0');
							else
								body.Append(dates[row].Value.ToOADate().ToString(CultureInfo.InvariantCulture));
						}
						body.Append(']').Append(',');
	        		} else if (table.ColumnTypeCodes[column] == 10) {
						// Formula rows are first written as empty strings. Their formulas are
						// written in a second, non-raw PUT after the chunk.
						formulaColumns.Add(column);
						body.Append('[');
						for (int row = offset; row < offset + chunk; row++) {
							if (row > offset)
								body.Append(',');
							body.Append('\"').Append('\"');
						}
						body.Append(']').Append(',');
					}
				}
			}
			body.Append(']').Append('}');
			if (!sheetName.StartsWith("ᴁ"))
				raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[1320] + (columnOffset + chunk - 1));
			String chunkResult = null;
			// The chunk is written raw in one PUT starting at the chunk's first column; any '!'
			// reply ends the upload.
			chunkResult = await UpdateValuesAsync(tokenId, id, range, body, true, cts);
			if(cts.IsCancellationRequested)   // bail out if cancelled
	    		return raldaDex.g[48];
			if(chunkResult.StartsWith(char.ToString('!')))
				return chunkResult;
			// Each formula column is one sheet row. A reference in brackets names a table column,
			// which is a sheet row here, so it becomes a marker and that row number; the marker is
			// replaced per cell by the letters of the table row's sheet column.
			foreach (int formulaColumn in formulaColumns) {
				String formula;
				// A formula column with no entry in ColumnFormulas keeps the empty strings just
				// written.
				if (!table.ColumnFormulas.TryGetValue(formulaColumn, out formula))
					continue;
				while (formula.Contains(char.ToString('[')) && formula.Contains(char.ToString(']'))) {
					int open = formula.IndexOf(char.ToString('['));
					int close = formula.IndexOf(char.ToString(']'));
					if(close <= open+1)
						break; // out of range
					string reference = formula.Substring(open+1, close-open-1);
					int sheetRow = -1;
					if(reference.StartsWith(char.ToString('@'))) { // notation '[@<string>]'
						// Letters after '@' name a column, and positions at or past the formula
						// column move one row down.
						int index = raldaDex.Aexz2vB(reference.Substring(1));
						// The index is whatever Aexz2vB returns for the text after '@'. For
						// example, rowOffset 0, index 3 and formulaColumn 2 give sheetRow 0+1+3+1
						// = 5, while index 1 gives 2.
						sheetRow = rowOffset + 1 + index + (index >= formulaColumn ? 1 : 0);
					} else { // notation '[<string>]', the last matching column wins
						for (int other = 0; other < columnCount; other++) {
							// The name must equal ColumnNames exactly. With rowOffset 0, a match
							// at table column 4 gives sheet row 5.
							if (table.ColumnNames.ContainsKey(other) && table.ColumnNames[other].Equals(reference))
								sheetRow = rowOffset + 1 + other;
						}
					}
					// With no match, sheetRow stays −1 and substitution stops; brackets remain, so
					// the check below skips this formula.
					if(sheetRow < 1)
						break; // out of range
					// Replace changes every occurrence of the same bracketed reference at once;
					// for example, [Price] matched at row 5 becomes ᴁ5.
					formula = formula.Replace(char.ToString('[') + reference + char.ToString(']'), "ᴁ" + sheetRow.ToString(CultureInfo.InvariantCulture));
				}
				// A formula that still has brackets is never sent, so its cells stay empty.
				if (formula.Contains(char.ToString('[')) && formula.Contains(char.ToString(']')))
					continue;
				StringBuilder formulaBody = new StringBuilder();
				formulaBody.Append("{\"majorDimension\":\"ROWS\"");
				formulaBody.Append(",\"values\":[[");
				for (int row = offset; row < offset + chunk; row++) {
					if (row > offset)
						formulaBody.Append(',');
					// In each cell, ᴁ is replaced by Ae6jwK2w of that table row's sheet column,
					// columnOffset+1+row−offset, so consecutive cells refer to consecutive
					// columns.
					formulaBody.Append(JsonSerializer.Serialize(formula.Replace("ᴁ", raldaDex.Ae6jwK2w(columnOffset + 1 + row - offset))));
				}
				formulaBody.Append(']').Append(',').Append(']').Append('}');
				// The formula row sits at sheet row rowOffset+1+formulaColumn, starting at this
				// chunk's first column, and it is sent non-raw.
				String formulaRange = sheetName + '!' + raldaDex.Ae6jwK2w(columnOffset+1) + (rowOffset + 1 + formulaColumn);
				String formulaResult = await UpdateValuesAsync(tokenId, id, formulaRange, formulaBody, false, cts);
				if(cts.IsCancellationRequested)   // bail out if cancelled
		    		return raldaDex.g[48];
				if(formulaResult.StartsWith(char.ToString('!')))
					return formulaResult;
			}
			// chunks records each half-open table-row span, from offset to offset+chunk, for the
			// format passes.
			chunks.Add(new Tuple<int, int>(offset, offset + chunk));
			// columnOffset moves right by chunk, so the next chunk starts just after this one.
			columnOffset += chunk;
			remaining -= chunk;
			offset += chunk;
		}
		// Number columns format
		if (!noFormat && numberColumns.Count > 0) {
			if(!sheetName.StartsWith("ᴁ"))
				raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[1321]);
			foreach (Tuple<int, int> span in chunks) {
				StringBuilder requests = new StringBuilder();
				requests.Append("{\"requests\":[");
				Boolean first = true;
				foreach (int column in numberColumns) {
					if (first)
						first = false;
					else
						requests.Append(raldaDex.g[219]);
					StringBuilder request = new StringBuilder();
					request.Append("{\"repeatCell\":{\"range\":{");
					request.Append("\"sheetId\":").Append(cellOrSheetId);
					request.Append(",\"startRowIndex\":").Append((startRow-1 + column).ToString(CultureInfo.InvariantCulture));
					request.Append(",\"endRowIndex\":").Append((startRow-1 + column + 1).ToString(CultureInfo.InvariantCulture));
					request.Append(",\"startColumnIndex\":").Append((startColumn-1 + span.Item1).ToString(CultureInfo.InvariantCulture));
					request.Append(",\"endColumnIndex\":").Append((startColumn + headerRows - 1 + span.Item2).ToString(CultureInfo.InvariantCulture));
					request.Append("},\"cell\":{\"userEnteredFormat\":{");
					request.Append("\"numberFormat\":{\"type\":\"NUMBER\",\"pattern\":\"");
					// The NUMBER pattern is left empty and fields names the whole
					// userEnteredFormat, so other user-entered formatting in the range is
					// replaced. The date requests limit fields to numberFormat.
					request.Append("\"}}},\"fields\":\"userEnteredFormat\"}}");
					requests.Append(request);
				}
				requests.Append(raldaDex.g[225]);
				// One batchUpdate is sent per recorded span, holding one repeatCell for each entry
				// in the type's column list.
				String formatResult = await BatchUpdateAsync(tokenId, id, requests, cts);
				if(cts.IsCancellationRequested)   // bail out if cancelled
	    			return raldaDex.g[48];
				if(formatResult.StartsWith(char.ToString('!')))
					return formatResult;
			}
		}
		// Date columns format
		if (!noFormat && dateColumns.Count > 0) {
			if(!sheetName.StartsWith("ᴁ"))
				raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[1322]);
			foreach (Tuple<int, int> span in chunks) {
				StringBuilder requests = new StringBuilder();
				requests.Append("{\"requests\":[");
				Boolean first = true;
				foreach (int column in dateColumns) {
					if (first)
						first = false;
					else
						requests.Append(raldaDex.g[219]);
					StringBuilder request = new StringBuilder();
					request.Append("{\"repeatCell\":{\"range\":{");
					request.Append("\"sheetId\":").Append(cellOrSheetId);
					request.Append(",\"startRowIndex\":").Append((startRow-1 + column).ToString(CultureInfo.InvariantCulture));
					request.Append(",\"endRowIndex\":").Append((startRow-1 + column + 1).ToString(CultureInfo.InvariantCulture));
					request.Append(",\"startColumnIndex\":").Append((startColumn-1 + span.Item1).ToString(CultureInfo.InvariantCulture));
					request.Append(",\"endColumnIndex\":").Append((startColumn + headerRows - 1 + span.Item2).ToString(CultureInfo.InvariantCulture));
					request.Append("},\"cell\":{\"userEnteredFormat\":{");
					// The pattern is dateFormat, which defaults to yyyy-MM-dd above when empty.
					request.Append("\"numberFormat\":{\"type\":\"DATE\",\"pattern\":\"").Append(dateFormat);
					request.Append("\"}}},\"fields\":\"userEnteredFormat(numberFormat)\"}}");
					requests.Append(request);
				}
				requests.Append(raldaDex.g[225]);
				String formatResult = await BatchUpdateAsync(tokenId, id, requests, cts);
				if(cts.IsCancellationRequested)   // bail out if cancelled
	    			return raldaDex.g[48];
				if(formatResult.StartsWith(char.ToString('!')))
					return formatResult;
			}
		}
	} else {
		// Row-wise processing: each table column is sent as a sheet column
		remaining = rowCount; // total rows
		chunk = rowCount; // rows
		if (chunk > 35000)
			chunk = 35000;
		cellOrSheetId = null;
		Dictionary<string, string> sheets = await GetSheetIdsAsync(tokenId, id, cts);
		foreach (String key in sheets.Keys) {
			if (sheets[key] == sheetName) {
				cellOrSheetId = key;
				break;
			}
		}
		numberColumns = new List<int>();
		dateColumns = new List<int>();
		chunks = new List<Tuple<int, int>>();
		offset = 0; // first table row of the current chunk
		while (remaining > 0) {
			if (chunk > remaining)
				chunk = remaining;
			range = sheetName + '!' + raldaDex.Ae6jwK2w(columnOffset+1) + (rowOffset+1);
			List<int> formulaColumns = new List<int>();
			StringBuilder body = new StringBuilder();
			// Row-wise data uses majorDimension COLUMNS, so each inner array fills one sheet
			// column downward from rowOffset+1.
			body.Append("{\"majorDimension\":\"COLUMNS\"");
			body.Append(",\"values\":[");
			for (int column = 0; column < columnCount; column++) {
				if (cts.IsCancellationRequested)   // bail out if cancelled
					return raldaDex.g[48];
				if (table.ColumnTypeCodes.ContainsKey(column)) {
					if (table.ColumnTypeCodes[column] == 1) {
						String[] texts = table.TextData[column];
						body.Append('[');
						for (int row = offset; row < offset + chunk; row++) {
							if (row > offset)
								body.Append(',');
							if (texts[row] != null)
								body.Append(JsonSerializer.Serialize(texts[row]));
							else
								body.Append('\"').Append('\"');
						}
						body.Append(']').Append(',');
					} else if (table.ColumnTypeCodes[column] == 2) {
						numberColumns.Add(column);
						Double?[] numbers = table.NumberData[column];
						body.Append('[');
						for (int row = offset; row < offset + chunk; row++) {
							if (row > offset)
								body.Append(',');
							if (numbers[row] == null)
								body.Append('0');
							else
								body.Append((numbers[row])?.ToString(CultureInfo.InvariantCulture));
						}
						body.Append(']').Append(',');
					} else if (table.ColumnTypeCodes[column] == 3) {
						dateColumns.Add(column);
						DateTime?[] dates = table.DateData[column];
						body.Append('[');
						for (int row = offset; row < offset + chunk; row++) {
							if (row > offset)
								body.Append(',');
							if (dates[row] == null)
								body.Append('0');
							else
								body.Append(dates[row].Value.ToOADate().ToString(CultureInfo.InvariantCulture));
						}
						body.Append(']').Append(',');
	        		} else if (table.ColumnTypeCodes[column] == 10) {
						formulaColumns.Add(column);
						body.Append('[');
						for (int row = offset; row < offset + chunk; row++) {
							if (row > offset)
								body.Append(',');
							body.Append('\"').Append('\"');
						}
						body.Append(']').Append(',');
					}
				}
			}
			body.Append(']').Append('}');
			if (!sheetName.StartsWith("ᴁ"))
				raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[1323] + (rowOffset + chunk - 1));
			String chunkResult = null;
			chunkResult = await UpdateValuesAsync(tokenId, id, range, body, true, cts);
			if(cts.IsCancellationRequested)   // bail out if cancelled
				return raldaDex.g[48];
			if(chunkResult.StartsWith(char.ToString('!')))
				return chunkResult;
			// The span is recorded before the formula writes, so a failed formula write still
			// leaves it in chunks.
			chunks.Add(new Tuple<int, int>(offset, offset + chunk));
			// Now process columns that have formula values recorded
			foreach (int formulaColumn in formulaColumns) {
				// Stop now if thread is cancelled.
				if (cts.IsCancellationRequested)   // bail out if cancelled
		    		return null;
				// Table column c lands at sheet column startColumn+c, the same place the data PUT
				// put it, starting at the chunk's first row.
				String formulaRange = sheetName + '!' + raldaDex.Ae6jwK2w(startColumn + formulaColumn) + (rowOffset + 1);

				StringBuilder formulaBody = new StringBuilder();
				formulaBody.Append("{\"majorDimension\":\"COLUMNS\"");
				formulaBody.Append(",\"values\":["); // rows
				String formula;
				// Columns without an entry in ColumnFormulas keep the empty strings written above.
				if (table.ColumnFormulas.TryGetValue(formulaColumn, out formula)) {
					// The formula string can contain placeholders for refs to either
					// other columns as a whole, or individual rows within this column
					// These refs in the formula string will be nested within brackets
					// For example, [@a] denotes a ref to row 0 of column a,
					// while [a] denotes a ref to column a as a whole
					while (formula.Contains(char.ToString('[')) && formula.Contains(char.ToString(']'))) {
						int open = formula.IndexOf(char.ToString('['));
						int close = formula.IndexOf(char.ToString(']'));
						if(close <= open+1) 
							break; // out of range

						string letters = null;
						string reference = formula.Substring(open+1, close-open-1);
						if(reference.StartsWith(char.ToString('@'))) { // notation '[@<string>]'

							letters = reference.Substring(1);
							// A '[@x]' reference becomes Aexz2vB(x)+startColumn−1, moved one
							// further once it reaches the formula column's own position. With
							// startColumn 1, formulaColumn 2 and Aexz2vB returning 3, index 3
							// reaches 1+2 and becomes 4, which is then passed to IndexToLetters.
							int index = raldaDex.Aexz2vB(letters) + startColumn - 1;
							if(index >= startColumn + formulaColumn)
								index += 1;
							letters = raldaDex.IndexToLetters(index);

						} else { // notation '[<string>]'
							for (int other = 0; other < columnCount; other++) {
								if (table.ColumnNames.ContainsKey(other) && table.ColumnNames[other].Equals(reference)) {
									// A name reference takes the last column whose name matches,
									// passing other+startColumn−1 to IndexToLetters.
									letters = raldaDex.IndexToLetters(other + startColumn - 1);
								}
							}
						}
						// Without letters the loop stops with brackets still present, and every
						// cell of this column then gets an empty string below.
						if(String.IsNullOrEmpty(letters))
							break; // out of range

						// the row number is filled in per row below
						formula = formula.Replace(char.ToString('[') + reference + char.ToString(']'), letters + "ᴁ");
					}	

					formulaBody.Append('[');
					// row
					for (int row = offset; row < offset + chunk; row++) {
						if (row > offset)
							formulaBody.Append(',');
						if (row < rowCount) {
							if (!formula.Contains(char.ToString('[')) && !formula.Contains(char.ToString(']'))) {
								// cell
								formulaBody.Append(JsonSerializer.Serialize(formula.Replace("ᴁ", (row - offset + rowOffset + 1).ToString(CultureInfo.InvariantCulture))));
							}
							else
								formulaBody.Append('"').Append('"');
						} else
							formulaBody.Append('"').Append('"');
					} // end column loop
					formulaBody.Append(']').Append(',');
					formulaBody.Append(']').Append('}');
					if (!sheetName.StartsWith("ᴁ"))
						raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[1324] + formulaRange);
					
					String formulaResult = null;
					// Formulas are sent non-raw, the same way SetFormulaValueAsync does.
					formulaResult = await UpdateValuesAsync(tokenId, id, formulaRange, formulaBody, false, cts);

					if(cts.IsCancellationRequested)   // bail out if cancelled
					    return raldaDex.g[48];

					if(formulaResult.StartsWith(char.ToString('!')))
						return formulaResult;
				}
			}

			// rowOffset moves down by chunk, so the next data PUT and its formula ranges start
			// below this chunk.
			rowOffset += chunk;
			remaining -= chunk;
			offset += chunk;
		}

		// Number columns format
		if (!noFormat && numberColumns.Count > 0) {
			if(!sheetName.StartsWith("ᴁ"))
				raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[1321]);
			foreach (Tuple<int, int> span in chunks) {
				StringBuilder requests = new StringBuilder();
				requests.Append("{\"requests\":[");
				Boolean first = true;
				foreach (int column in numberColumns) {
					if (first)
						first = false;
					else
						requests.Append(raldaDex.g[219]);

					StringBuilder request = new StringBuilder();
					request.Append("{\"repeatCell\":{\"range\":{");
					request.Append("\"sheetId\":").Append(cellOrSheetId);
					request.Append(",\"startRowIndex\":").Append((startRow-1 + span.Item1).ToString(CultureInfo.InvariantCulture));
					request.Append(",\"endRowIndex\":").Append((startRow + headerRows - 1 + span.Item2).ToString(CultureInfo.InvariantCulture));
					request.Append(",\"startColumnIndex\":").Append((startColumn-1 + column).ToString(CultureInfo.InvariantCulture));
					request.Append(",\"endColumnIndex\":").Append((startColumn-1 + column + 1).ToString(CultureInfo.InvariantCulture));
					request.Append("},\"cell\":{\"userEnteredFormat\":{");
					request.Append("\"numberFormat\":{\"type\":\"NUMBER\",\"pattern\":\"");
					request.Append("\"}}},\"fields\":\"userEnteredFormat\"}}");
					requests.Append(request);
				}
				requests.Append(raldaDex.g[225]);
				String formatResult = await BatchUpdateAsync(tokenId, id, requests, cts);
				if(cts.IsCancellationRequested)   // bail out if cancelled
					return raldaDex.g[48];
				if(formatResult.StartsWith(char.ToString('!')))
					return formatResult;
			}
		}
		// Date columns format
		if (!noFormat && dateColumns.Count > 0) {
			if(!sheetName.StartsWith("ᴁ"))
				raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[1322]);
			foreach (Tuple<int, int> span in chunks) {
				StringBuilder requests = new StringBuilder();
				requests.Append("{\"requests\":[");
				Boolean first = true;
				foreach (int column in dateColumns) {
					if (first)
						first = false;
					else
						requests.Append(raldaDex.g[219]);

					StringBuilder request = new StringBuilder();
					request.Append("{\"repeatCell\":{\"range\":{");
					request.Append("\"sheetId\":").Append(cellOrSheetId);
					request.Append(",\"startRowIndex\":").Append((startRow-1 + span.Item1).ToString(CultureInfo.InvariantCulture));
					request.Append(",\"endRowIndex\":").Append((startRow + headerRows - 1 + span.Item2).ToString(CultureInfo.InvariantCulture));
					request.Append(",\"startColumnIndex\":").Append((startColumn-1 + column).ToString(CultureInfo.InvariantCulture));
					request.Append(",\"endColumnIndex\":").Append((startColumn-1 + column + 1).ToString(CultureInfo.InvariantCulture));
					request.Append("},\"cell\":{\"userEnteredFormat\":{");
					// The same span arithmetic as for numbers applies here, but fields covers only
					// numberFormat, so other formatting of the date cells is kept.
					request.Append("\"numberFormat\":{\"type\":\"DATE\",\"pattern\":\"").Append(dateFormat);
					request.Append("\"}}},\"fields\":\"userEnteredFormat(numberFormat)\"}}");
					requests.Append(request);
				}
				requests.Append(raldaDex.g[225]);
				String formatResult = await BatchUpdateAsync(tokenId, id, requests, cts);
				if(cts.IsCancellationRequested)   // bail out if cancelled
					return raldaDex.g[48];
				if(formatResult.StartsWith(char.ToString('!')))
					return formatResult;
			}
		}
	}
	// result is set only by the dimension appends. After an upload that appended nothing it is
	// null, and truncation then turns it into g[1325].
	if(truncated && String.IsNullOrEmpty(result))
		result = raldaDex.g[1325];

	return result;
}

// Reads the properties of all sheets and returns them as sheet id -> title
internal static async Task<Dictionary<String, String>> GetSheetIdsAsync(String tokenId, string id, CancellationTokenSource cts) {
	 
	// Always returns a dictionary; it is empty when cancelled at entry or when the read reply
	// starts with '!'.
	Dictionary<string, string> sheets = new Dictionary<string, string>();
	if(cts.IsCancellationRequested)   // bail out if cancelled
    	return sheets;

	// The read passes no range and asks only for the fields in g[1326].
	String response = await GetSpreadsheetAsync(tokenId, id, null, raldaDex.g[1326], cts);
	if (!response.StartsWith(char.ToString('!'))) {
		// JsonDecode yields a grid whose row 0 holds the names. The column headed g[1328] supplies
		// the key and the column headed g[1329] the value.
		Object[,] grid = raldaDex.AeVJJv.JsonDecode(response, raldaDex.g[1327]);
		if (grid.GetLength(0) > 0 && grid.GetLength(1) > 0) {
			// The loop starts at row 1 to skip the name row.
			for (int row = 1; row < grid.GetLength(0); row++) {
				String key = null;
				String value = null;
				for (int column = 0; column < grid.GetLength(1); column++) {
					if (grid[0, column]?.ToString() == raldaDex.g[1328]) { 
						key = grid[row, column]?.ToString();
					} else if (grid[0, column]?.ToString() == raldaDex.g[1329]) { 
						value = grid[row, column]?.ToString();
					}
				}
				// Rows missing either the key or the value are skipped; Dictionary.Add throws on a
				// repeated key, and no catch here stops it.
				if(!String.IsNullOrEmpty(key) && !String.IsNullOrEmpty(value)) { 
					sheets.Add(key, value);
				}
			}
		}
	}
	return sheets;
}

// Shows or hides a sheet
internal static async Task<Dictionary<String, String>> SetSheetHiddenAsync(String tokenId, string id, String sheetId, Boolean hidden, CancellationTokenSource cts) {
	 	
	// Returns this new empty dictionary in every case; the BatchUpdateAsync reply is not examined.
	Dictionary<string, string> sheets = new Dictionary<string, string>();
	if(cts.IsCancellationRequested)   // bail out if cancelled
    	return sheets;

	// Mark as hidden
	StringBuilder body = new StringBuilder();
	body.Append("{\"requests\":[");
	body.Append("{\"updateSheetProperties\":{\"fields\":\"hidden\",\"properties\":{\"sheetId\":\"");
	body.Append(sheetId);
	// The hidden value is g[175] or g[984], written inside quotes.
	body.Append("\",\"hidden\":\"");
	if (hidden)
		body.Append(raldaDex.g[175]);
	else
		body.Append(raldaDex.g[984]);
	body.Append("\"}}}");
	body.Append("], \"includeSpreadsheetInResponse\":false}");

	// Send update request
	await BatchUpdateAsync(tokenId, id, body, cts);

	return sheets;
}
	}
}
