/*
 * Holds only the state of a Blazor component routed at /facebook/pageinsights: the chosen account
 * and access token, a date range and period, request URLs and query parameters, paging position,
 * result and error text, and flags for spinners, grid visibility and busy status.
 */
using System.Threading;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.DropDowns;

namespace PririTia.quameMex;

[Route("/facebook/pageinsights")]
public partial class PageInsights : ComponentBase
{
    private const char equalsSeparator = '=';
    private const string setPrefix = "set ";

    private string? selectedApiProduct;
    private PopupWindow? popupWindow;

    private AccountItem[] accounts = [];
    private string? accountId;
    private string? accountName;
    private string? accessToken;
    private string? dateSince, dateUntil, period;
    private CancellationTokenSource? cancellationTokenSource;
    private bool isCancelled;
    private SfDropDownList<string, Item>? accountDropDown;
    private Item? selectedAccount;
    private SfListBox<string[], Item>? productListBox;

    private bool showSpinner;
    private bool showTableSpinner = false;
    private bool showGrid = false;
    private string? statusMessage;
    private string? requestUrl, fieldsParameter, metricsParameter;
    private bool hasNextPage;
    private string? nextPageUrl, errorMessage, resultText;
    private bool isBusy = false;

    /// <summary>
    /// Unlike the other fields, this one is internal, so other types in the same assembly can read
    /// or set it.
    /// </summary>
    internal string? selectedAccountValue;

    private string? code;
    private string? authorizationState;

    private int pageCount;
    /// <summary>
    /// Starts at 1, while pageCount starts at 0.
    /// </summary>
    private int currentPage = 1;
    private bool firstRequest = true;
}
