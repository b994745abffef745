/*
 * Manages saved accounts for a connector in a Blazor popup, backed by the ConstantContactAccounts
 * store. On init the component finds its PopupWindow in raldaDex.OpenPopups, and after the first
 * render it fills SavedAccounts. ButtonClick dispatches on the button tag to close, help, new
 * login, repeat login, remove and set-default actions, and allows only one action at a time. A
 * login runs through LoginAsync and AuthenticateAsync, which opens the authorization URL in the
 * browser and waits for the result. For a new account it then fetches the account id and waits on
 * a semaphore until LoginButtonClick accepts a reference name. loginResult is shared by all three;
 * a value under raldaDex.g[47] marks failure or cancellation, and the name is kept under
 * raldaDex.g[580].
 */
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Syncfusion.Blazor.Inputs;

namespace PririTia.cyraRa;

[Route("/constantcontact/accountsv3")]

public partial class AccountsV3: ComponentBase
{
  #region "properties"
  [Inject] private NavigationManager nm { get; set; }                 //Dependency Injection is here because we cannot inject via a constructor
  string pageKey;                          //top-level string identifier for this popup in raldaDex.OpenPopups
  private PopupWindow popupWindow;                        //the PopupWindow that gave rise to this popup

  /// <summary>
  /// Starts empty and is replaced by the popup's StepLines only when OnInitialized finds this
  /// page's key in raldaDex.OpenPopups.
  /// </summary>
  private List<string> popupArguments=new();

  private static string description = "Accounts available in this connector";

  public string StatusMessage { get; set; } = description;

  /// <summary>
  /// Picks the style by the exact message text: the default description gives g[4806], the waiting
  /// text gives g[4807], and anything else, such as an "!Exception" message, gives g[4808].
  /// </summary>
  public string StatusStyle
  {
    get
    {
      if (StatusMessage == description)
        return raldaDex.g[4806];
      if (StatusMessage == "...WAITING FOR MAIN WINDOW ACTION...")
        return raldaDex.g[4807];
      return raldaDex.g[4808];
    }
  }

  private ObservableCollection<string> SavedAccounts { get; set; } = new ObservableCollection<string>();

  private bool IsBusy { get; set; }

  private string notes;
  private string Notes
  {
    get { return notes; }
    set
    {
      if (value != notes)
      {
        notes = value;
        OnPropertyChanged(nameof(Notes));
      }
    }
  }

  private string[] selection;
  private string[] Selection
  {
    get { return selection; }
    set
    {
      if (value != selection)
      {
        selection = value;
        OnPropertyChanged(nameof(Selection));
      }
    }
  }

  private string selectedAccount;
  private string SelectedAccount
  {
    get { return selectedAccount; }
    set
    {
      if (value != selectedAccount)
      {
        selectedAccount = value;
        OnPropertyChanged(nameof(SelectedAccount));
      }
    }
  }

  /// <summary>
  /// Created with count 0 and maximum 1, so WaitAsync in AuthenticateAsync blocks until
  /// LoginButtonClick releases it once. Releasing past the maximum would throw, which is why every
  /// Release and reset first checks CurrentCount.
  /// </summary>
  private SemaphoreSlim referenceNameEntered = new(0, 1);

  /// <summary>
  /// Holds the outcome of the current login. AuthenticateAsync may replace it with the dictionary
  /// returned by CompleteAuthorizationAsync, and LoginButtonClick writes the cancel marker or the
  /// accepted name into whichever dictionary it holds at that moment.
  /// </summary>
  internal Dictionary<string, string> loginResult = new();

  /// <summary>
  /// Set only while ButtonClick runs an action, so the cancel button in LoginButtonClick can reach
  /// the token source of the running login.
  /// </summary>
  private CancellationTokenSource loginCancellation;

  /// <summary>
  /// True when LoginAsync received the marker account name; AuthenticateAsync then stores the
  /// fetched account id as the name and returns without asking the user to confirm it.
  /// </summary>
  private bool codeOnly;

  public event PropertyChangedEventHandler PropertyChanged;

  /// <summary>
  /// Every setter passes nameof explicitly, and a null name raises nothing.
  /// </summary>
  protected void OnPropertyChanged([CallerMemberName] string name = null)
  {
    if (name != null)
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
  }

  #endregion
  /// <summary>
  /// Builds pageKey by replacing the base URI inside the full URI with g[59], and looks up the
  /// owning popup under that key.
  /// </summary>
  protected override void OnInitialized()
  {
    var uri = nm.Uri;

    // Get the base URL
    var baseUri = nm.BaseUri;

    // Calculate the relative URI
    pageKey = uri.Replace(baseUri, raldaDex.g[59]);

    if (raldaDex.OpenPopups.ContainsKey(pageKey))
    {
      popupWindow = raldaDex.OpenPopups[pageKey];
      popupArguments = popupWindow.StepLines;
    }
  }

  //initiate the task to get the data from the connector
  protected override async Task OnAfterRenderAsync(bool firstRender)
  {
    // Accounts load only once, after the first render; later renders leave the list alone.
    if (!firstRender)
      return;

    IsBusy = true;

    try
    {
      // Load saved accounts
      LoadAccounts();
    }
    finally
    {
      // The finally block clears IsBusy and re-renders even when LoadAccounts throws.
      if (!raldaDex.Ae8xbQZ) { await raldaDex.Ae6k6q7zK; }
      IsBusy = false;
      StateHasChanged();
    }
  }

  ObservableCollection<string> ExtraItems { get; set; } = new ObservableCollection<string>();

  #region "methods - buttons & and timer events"

  public async Task ButtonClick(object tag)
  {
    // Clicks are ignored while another action or a login is running, so only one CancelScope and
    // one login exist at a time.
    if (IsBusy || IsLoggingIn)
      return;

    // Reset the label when any account-management or navigation button is clicked
    StatusMessage = description;
    IsBusy = true;
    await InvokeAsync(StateHasChanged);
    // The short delay lets the busy state render before the action starts.
    await Task.Delay(50);

    try
    {
      using (var session = new CancelScope(popupWindow.AebQxk))
      {
        loginCancellation = session.AebQxk;

        //close the popup
        if (tag.Equals(raldaDex.g[2817]))
        {
          await popupWindow.FinishPage();
        }
        //open the help page
        else if (tag.Equals(raldaDex.g[2818]))
        {
          string topic = raldaDex.g[5570];
          raldaDex.OpenUrl("https://help.priritia.example/function/" + topic + raldaDex.Aevjqx);
        }
        //close the popup
        else if (tag.Equals(raldaDex.g[5560]))
        {
          await popupWindow.FinishPage();
        }
        //log in to a new account
        else if (tag.Equals(raldaDex.g[4850]))
        {
          raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4851]);
          // A null name marks a new account, so AuthenticateAsync fetches user info and waits for
          // a reference name. An error under g[47] wins; with no name the status becomes g[4852];
          // otherwise the tokens are saved under the name, the list reloads and the new account is
          // selected.
          var result = await LoginAsync(null, session.AebQxk);
          string accountName = null;
          if (result.ContainsKey(raldaDex.g[580]))
            accountName = result[raldaDex.g[580]];
          if (result.ContainsKey(raldaDex.g[47]))
            StatusMessage = result[raldaDex.g[47]];
          else if (string.IsNullOrEmpty(accountName))
            StatusMessage = raldaDex.g[4852];
          else
          {
            ConstantContactAccounts.SaveTokens(accountName, result);
            LoadAccounts();
            SelectedAccount = accountName;
          }
        }
        //log in again to the selected account
        else if (tag.Equals(raldaDex.g[4853]))
        {
          raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4854]);
          if (string.IsNullOrEmpty(SelectedAccount))
          {
            StatusMessage = raldaDex.g[4855];
            // Returning inside the try still runs the finally block, which resets IsBusy.
            return;
          }
          string accountName = SelectedAccount;
          raldaDex.AeX7v1b1b(ConstantContactAccounts.GetValue(accountName + raldaDex.g[22]));
          // Passing the existing name makes AuthenticateAsync skip the user-info call and the
          // confirmation wait, and tag the result with this name.
          var result = await LoginAsync(accountName, session.AebQxk);
          if (result.ContainsKey(raldaDex.g[47]))
            StatusMessage = result[raldaDex.g[47]];
          else if (string.IsNullOrEmpty(accountName))
            StatusMessage = raldaDex.g[4852];
          else
          {
            ConstantContactAccounts.SaveTokens(accountName, result);
            LoadAccounts();
          }
        }
        //remove the selected account
        else if (tag.Equals(raldaDex.g[4856]))
        {
          raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4857]);
          if (string.IsNullOrEmpty(SelectedAccount))
          {
            StatusMessage = raldaDex.g[4855];
            return;
          }
          ConstantContactAccounts.RemoveAccount(SelectedAccount);
          LoadAccounts();
          // The removed name is no longer in the list, so the selection is cleared.
          SelectedAccount = null;
        }
        else if (tag.Equals(raldaDex.g[4858]))
        {
          raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[4859]);
          if (string.IsNullOrEmpty(SelectedAccount))
          {
            StatusMessage = raldaDex.g[4855];
            return;
          }
          ConstantContactAccounts.SetDefaultAccount(SelectedAccount);
          LoadAccounts();
        }
      }
    }
    catch (Exception ex)
    {
      // Any exception from an action ends up as status text prefixed "!Exception " instead of
      // propagating to the renderer.
      if (StatusMessage != null)
        StatusMessage = "!Exception " + ex?.Message;
    }
    finally
    {
      // Cleared after the using block has disposed the scope, so a later cancel click cannot reach
      // a disposed token source.
      loginCancellation = null;
      if (!raldaDex.Ae8xbQZ) { await raldaDex.Ae6k6q7zK; }
      IsBusy = false;
      StateHasChanged();
    }
  }

  /// <summary>
  /// Cancel runs even while busy: it writes g[48] under the error key and cancels the token.
  /// Accepting a name needs a non-empty ReferenceName and IsBusy false, which AuthenticateAsync
  /// sets just before it waits.
  /// </summary>
  private async Task LoginButtonClick(object tag)
  {
    StatusMessage = description;

    //cancel the login that is under way
    if (tag.Equals(raldaDex.g[4868]))
    {
      if (loginResult.ContainsKey(raldaDex.g[47])) { loginResult[raldaDex.g[47]] = raldaDex.g[48]; }
      else { loginResult.Add(raldaDex.g[47], raldaDex.g[48]); }
      if (loginCancellation != null && !loginCancellation.IsCancellationRequested)
        loginCancellation.Cancel();
    }

    if (IsBusy)
      return;

    //accept the reference name
    if (tag.Equals(raldaDex.g[4869]) && !string.IsNullOrEmpty(ReferenceName))
    {
      if (loginResult.ContainsKey(raldaDex.g[580])) { loginResult[raldaDex.g[580]] = ReferenceName; }
      else { loginResult.Add(raldaDex.g[580], ReferenceName); }
      if (referenceNameEntered != null && referenceNameEntered.CurrentCount == 0)
        referenceNameEntered.Release();
    }

    if (!raldaDex.Ae8xbQZ) { await raldaDex.Ae6k6q7zK; }
    IsBusy = false;
    StateHasChanged();
  }

  /// <summary>
  /// Refills SavedAccounts from the store and returns the first name with one leading '*' removed,
  /// for example "*Main" gives "Main"; with no accounts it returns null.
  /// </summary>
  string LoadAccounts()
  {
    SavedAccounts.Clear();
    List<string> next = ConstantContactAccounts.GetAccountNames();

    foreach (var item in next)
    {
      SavedAccounts.Add(item);
    }

    if (next.Count > 0)
    {
      if (next[0].StartsWith('*'))
        return next[0].Substring(1);
      return next[0];
    }
    return null;
  }

  #endregion

  private bool isLoggingIn;
  private bool IsLoggingIn
  {
    get { return isLoggingIn; }
    set
    {
      if (value != isLoggingIn)
      {
        isLoggingIn = value;
        OnPropertyChanged(nameof(IsLoggingIn));
      }
    }
  }

  /// <summary>
  /// The browser step starts with g[4860] and the reference step with g[4861]; AuthenticateAsync
  /// swaps the two once browser authorization succeeds.
  /// </summary>
  private string browserStepColor = raldaDex.g[4860];
  private string BrowserStepColor
  {
    get { return browserStepColor; }
    set
    {
      if (value != browserStepColor)
      {
        browserStepColor = value;
        OnPropertyChanged(nameof(BrowserStepColor));
      }
    }
  }

  private string loginUrl;
  private string LoginUrl
  {
    get { return loginUrl; }
    set
    {
      if (value != loginUrl)
      {
        loginUrl = value;
        OnPropertyChanged(nameof(LoginUrl));
      }
    }
  }

  private bool loginUrlEnabled = true;
  private bool LoginUrlEnabled
  {
    get { return loginUrlEnabled; }
    set
    {
      if (value != loginUrlEnabled)
      {
        loginUrlEnabled = value;
        OnPropertyChanged(nameof(LoginUrlEnabled));
      }
    }
  }

  private string referenceName;
  private string ReferenceName
  {
    get { return referenceName; }
    set
    {
      if (value != referenceName)
      {
        referenceName = value;
        OnPropertyChanged(nameof(ReferenceName));
      }
    }
  }

  private string referenceStepColor = raldaDex.g[4861];
  private string ReferenceStepColor
  {
    get { return referenceStepColor; }
    set
    {
      if (value != referenceStepColor)
      {
        referenceStepColor = value;
        OnPropertyChanged(nameof(ReferenceStepColor));
      }
    }
  }

  private bool referenceNameEnabled;
  private bool ReferenceNameEnabled
  {
    get { return referenceNameEnabled; }
    set
    {
      if (value != referenceNameEnabled)
      {
        referenceNameEnabled = value;
        OnPropertyChanged(nameof(ReferenceNameEnabled));
      }
    }
  }

  //-------------------------------------------------------------------------------
  //Log in to an account, using the connector's settings
  //-------------------------------------------------------------------------------
  private async Task<Dictionary<string, string>> LoginAsync(string accountName, CancellationTokenSource cts)
  {
    if (cts.IsCancellationRequested){
      return new Dictionary<string, string>();
    }
    // Clears the result of any earlier login before this one starts.
    loginResult.Clear();

    if (cts == null || cts.IsCancellationRequested || popupWindow.OpeningPane == null)
      return loginResult;

    // The marker name sets codeOnly and becomes null, so the account id is fetched and used as the
    // name.
    if (accountName == "ᴁ")
    {
      accountName = null;
      codeOnly = true;
    }
    else
      codeOnly = false;

        Dictionary<string, string> settings = ConstantContactAccounts.BuildAuthorizationRequest();
        // g[46] is needed because AuthenticateAsync opens it as the authorization URL; g[39] is
        // also needed, and without either key the login fails with g[4862].
        if (!settings.ContainsKey(raldaDex.g[46]) || !settings.ContainsKey(raldaDex.g[39]))
        {
            loginResult.Add(raldaDex.g[47], raldaDex.g[4862]);
            IsLoggingIn = false;

            return loginResult;
        }
        try
        {
            IsLoggingIn = true;

            await AuthenticateAsync(settings, accountName, cts);
            if (!raldaDex.Ae8xbQZ) { await raldaDex.Ae6k6q7zK; }
            // An empty result after authentication is turned into the g[55] error, so the caller
            // never treats it as a success that lacks a name.
            if (loginResult.Count == 0)
                loginResult.Add(raldaDex.g[47], raldaDex.g[55]);
        }
        catch (Exception ex)
        {
            // Cancellation, including the OperationCanceledException from the confirmation wait,
            // is reported as g[48]; any other exception is reported with its message.
            if (cts.IsCancellationRequested)
            {
                raldaDex.Ae5vj1jK.AeJ3y3jJ(raldaDex.g[48]);
                loginResult.Clear();
                loginResult.Add(raldaDex.g[47], raldaDex.g[48]);
            }
            else
            {
                raldaDex.Ae5vj1jK.AeJ3y3jJ("!Exception " + raldaDex.g[5569] + raldaDex.MessageSeparator + ex?.Message);
                loginResult.Clear();
                loginResult.Add(raldaDex.g[47], "!Exception " + raldaDex.g[5569] + raldaDex.MessageSeparator + ex?.Message);
            }

        }

    IsLoggingIn = false;
    return loginResult;
  }

  //-------------------------------------------------------------------------------
  //Make the authentication call
  //-------------------------------------------------------------------------------
  private async Task AuthenticateAsync(Dictionary<string, string> settings, string accountName, CancellationTokenSource cts)
  {
    loginResult.Clear();
    if (cts == null || cts.IsCancellationRequested || popupWindow.OpeningPane == null)
    {
      return;
    }

    var authUrl = settings[raldaDex.g[46]];

    // Resets both steps to their starting state and prefills the name when an existing account is
    // being refreshed.
    BrowserStepColor = raldaDex.g[4860];
    LoginUrlEnabled = true;
    LoginUrl = authUrl.ToString();
    ReferenceStepColor = raldaDex.g[4861];
    ReferenceNameEnabled = false;
    if (!string.IsNullOrEmpty(accountName)) { ReferenceName=accountName; }             //if this is being called from AccountRefresh, then we will already know accountName
    else ReferenceName = null;

    raldaDex.OpenUrl(authUrl.ToString());
    await InvokeAsync(StateHasChanged);

    // The returned dictionary replaces loginResult entirely, and an error key in it ends the
    // method before the name step.
    var result = await ConstantContactAccounts.CompleteAuthorizationAsync(settings, cts);

    loginResult=result;

    if (!raldaDex.Ae8xbQZ) { await raldaDex.Ae6k6q7zK; }

    if (loginResult.ContainsKey(raldaDex.g[47]))
    {
      return;
    }

    // Authorization succeeded, so the browser step is marked done, the URL is disabled and name
    // entry is enabled.
    BrowserStepColor = raldaDex.g[4861];
    LoginUrlEnabled=false;
    LoginUrl = raldaDex.g[4865];
    ReferenceStepColor = raldaDex.g[4860];
    ReferenceNameEnabled = true;

    if (!string.IsNullOrEmpty(accountName)){
      if (loginResult.ContainsKey(raldaDex.g[580])){loginResult[raldaDex.g[580]]=accountName;}
      else{loginResult.Add(raldaDex.g[580],accountName);}

      return;
    }

    // A codeOnly login stores the id under both g[33] and g[580] and returns without waiting;
    // otherwise the id, or g[181] when no id comes back, only prefills the reference name.
    string accountId = await ConstantContactAccounts.GetUserInfoAsync(loginResult, cts);
    if (!raldaDex.Ae8xbQZ) { await raldaDex.Ae6k6q7zK; }
    if (!string.IsNullOrEmpty(accountId))
    {
      if (codeOnly)
      {
        if (loginResult.ContainsKey(raldaDex.g[33])) { loginResult[raldaDex.g[33]] = accountId; }
        else { loginResult.Add(raldaDex.g[33], accountId); }
        if (loginResult.ContainsKey(raldaDex.g[580]))
        {
          loginResult[raldaDex.g[580]] = accountId;
        }
        else { loginResult.Add(raldaDex.g[580], accountId); }

        return;
      }

      ReferenceName = accountId;
    }
    else
    {
      ReferenceName = raldaDex.g[181];
    }
    accountId = null;

    // wait for the user to confirm the reference name
    try
    {
      // A semaphore left at count 1 by an earlier release is replaced, so WaitAsync cannot finish
      // at once with a stale release.
      if (referenceNameEntered != null && referenceNameEntered.CurrentCount == 1) { referenceNameEntered = new SemaphoreSlim(0, 1); }
      if (!raldaDex.Ae8xbQZ) { await raldaDex.Ae6k6q7zK; }
      IsBusy = false;
      StateHasChanged();
      // Completes only when the OK handler releases the semaphore or the token is cancelled; a
      // cancellation throws here and reaches LoginAsync, which reports it.
      if (referenceNameEntered != null) { await referenceNameEntered.WaitAsync(cts.Token); }
    }
    catch when (!cts.IsCancellationRequested) { }
    finally
    {
      // Restores the busy state whether the wait completed, was cancelled or failed.
      IsBusy = true;
      await InvokeAsync(StateHasChanged);
    }

    if (!raldaDex.Ae8xbQZ) { await raldaDex.Ae6k6q7zK; }

    // A blank name falls back to g[181], and the stored name is trimmed, so "  Sales " is stored
    // as "Sales".
    if (string.IsNullOrWhiteSpace(ReferenceName)) { ReferenceName=raldaDex.g[181];}
    if (loginResult.ContainsKey(raldaDex.g[580]))
    {
      loginResult[raldaDex.g[580]] = ReferenceName?.Trim();
    }
    else { loginResult.Add(raldaDex.g[580], ReferenceName?.Trim()); }
  }

}
