/*
 * Renders a login page as a Blazor component with two tabs: a standard form for an address, user
 * name and password, and a single sign-on form for the address only. On start it reads the address
 * and user name back from device secure storage and ticks the remember box if a user name was
 * saved. A valid standard submit saves or clears those stored values, asks the auth service for a
 * manifest from the address, then asks for a token at the manifest's API URL. A token marks the
 * app state logged in and navigates to the data page; no token opens the error dialog. The sign-on
 * button opens a modal popup, and a visit carrying an AuthId query value trades that id and the
 * user name for a token the same way.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Microsoft.Maui.Storage;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using FenviLix.Models;
using FenviLix.Services;
using FenviLix.Views;

namespace FenviLix.Page
{
    /// <summary>
    /// The page is reached at /login and uses the empty layout instead of the default one.
    /// </summary>
    [Microsoft.AspNetCore.Components.Layout(typeof(FenviLix.Shared.EmptyLayout))]
    [Microsoft.AspNetCore.Components.Route("/login")]
    public class Login : ComponentBase
    {
        /// <summary>
        /// Sequence numbers must stay fixed per call site so the renderer can diff frames between
        /// renders; the two forms use separate ranges (32–86 and 87–127), so switching tabs
        /// replaces one form with the other instead of patching it.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "login-background");

            // The dialog is passed Visible false on every render and is only opened through the
            // reference held in loginErrorDialog.
            builder.OpenComponent<SfDialog>(2);
            builder.AddComponentParameter(3, "Width", "300px");
            builder.AddComponentParameter(4, "IsModal", true);
            builder.AddComponentParameter(5, "ShowCloseIcon", true);
            builder.AddComponentParameter(6, "Header", "Login Error");
            builder.AddComponentParameter(7, "Visible", false);
            builder.AddComponentParameter(8, "Content", "The password is incorrect. Please try again.");
            // The reference is filled in during rendering, so loginErrorDialog stays null until
            // the dialog has rendered once; both callers check for null before showing it.
            builder.AddComponentReferenceCapture(9, value => loginErrorDialog = (SfDialog)value);
            builder.CloseComponent();

            builder.AddMarkupContent(10, "<img src=\"Icon/ZendaviaConect.png\" alt=\"IxreTec Logo\" class=\"login-logo\">");

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "login-container");
            // This paragraph wraps the tab bar and whichever form is shown, and is closed only
            // after the forms.
            builder.OpenElement(13, "p");

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "d-flex justify-content-center mb-4 gap-3");

            builder.OpenElement(16, "button");
            // Each tab button only sets isStandardTab; because the callback is created with this
            // as receiver, the component re-renders and swaps the form, the active class and the
            // icons. Example: clicking SSO Login sets false, so the first button shows Person.png
            // without active and the second shows PersonKey.png with active.
            builder.AddAttribute(17, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SetTab(true)));
            builder.AddAttribute(18, "class", " login-tab-button " + (isStandardTab ? "active" : ""));
            builder.OpenElement(19, "img");
            builder.AddAttribute(20, "src", isStandardTab ? "Icon/PersonBlue.png" : "Icon/Person.png");
            builder.AddAttribute(21, "class", "login-icon");
            builder.AddAttribute(22, "alt", "User Icon");
            builder.CloseElement();
            builder.AddContent(23, "Standard Login");
            builder.CloseElement();

            builder.OpenElement(24, "button");
            builder.AddAttribute(25, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SetTab(false)));
            builder.AddAttribute(26, "class", "login-tab-button " + (isStandardTab ? "" : "active"));
            builder.OpenElement(27, "img");
            builder.AddAttribute(28, "src", isStandardTab ? "Icon/PersonKeyGray.png" : "Icon/PersonKey.png");
            builder.AddAttribute(29, "class", "login-icon");
            builder.AddAttribute(30, "alt", "User Icon");
            builder.CloseElement();
            builder.AddContent(31, "SSO Login");
            builder.CloseElement();

            builder.CloseElement();

            // Standard Login Form
            if (isStandardTab)
            {
                // The form validates loginModel through DataAnnotationsValidator and calls
                // SubmitStandard through OnValidSubmit only when its own context passes.
                builder.OpenComponent<EditForm>(32);
                builder.AddComponentParameter(33, "Model", loginModel);
                builder.AddComponentParameter(34, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, SubmitStandard));
                // The EditContext argument goes unused; every input binds directly to loginModel
                // members.
                builder.AddComponentParameter(35, "ChildContent", (RenderFragment<EditContext>)(context => form =>
                {
                    form.OpenComponent<DataAnnotationsValidator>(36);
                    form.CloseComponent();
                    form.OpenComponent<ValidationSummary>(37);
                    form.CloseComponent();

                    form.OpenElement(38, "div");
                    form.AddAttribute(39, "class", "form-group");
                    form.OpenComponent<SfTextBox>(40);
                    // AddUrlIcon works through TxtUrl, which the reference capture in this same
                    // component fills in.
                    form.AddComponentParameter(41, "Created", EventCallback.Factory.Create<object>(this, AddUrlIcon));
                    form.AddComponentParameter(42, "Placeholder", "Contract Insight URL");
                    form.AddComponentParameter(43, "FloatLabelType", FloatLabelType.Auto);
                    // Value, ValueChanged and ValueExpression form the two-way binding: typing
                    // writes back into loginModel.Url, and the expression lets the validator and
                    // ValidationMessage find the field.
                    form.AddComponentParameter(44, "Value", loginModel.Url);
                    form.AddComponentParameter(45, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { loginModel.Url = value; }));
                    form.AddComponentParameter(46, "ValueExpression", (Expression<Func<string>>)(() => loginModel.Url));
                    form.AddComponentReferenceCapture(47, value => TxtUrl = (SfTextBox)value);
                    form.CloseComponent();
                    form.OpenComponent<ValidationMessage<string>>(48);
                    form.AddComponentParameter(49, "For", (Expression<Func<string>>)(() => loginModel.Url));
                    form.CloseComponent();
                    form.CloseElement();

                    form.OpenElement(50, "div");
                    form.AddAttribute(51, "class", "form-group");
                    form.OpenComponent<SfTextBox>(52);
                    form.AddComponentParameter(53, "Created", EventCallback.Factory.Create<object>(this, AddUserIcon));
                    form.AddComponentParameter(54, "Placeholder", "Username");
                    form.AddComponentParameter(55, "FloatLabelType", FloatLabelType.Auto);
                    form.AddComponentParameter(56, "Value", loginModel.UserName);
                    form.AddComponentParameter(57, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { loginModel.UserName = value; }));
                    form.AddComponentParameter(58, "ValueExpression", (Expression<Func<string>>)(() => loginModel.UserName));
                    form.AddComponentReferenceCapture(59, value => TxtUser = (SfTextBox)value);
                    form.CloseComponent();
                    form.OpenComponent<ValidationMessage<string>>(60);
                    form.AddComponentParameter(61, "For", (Expression<Func<string>>)(() => loginModel.UserName));
                    form.CloseComponent();
                    form.CloseElement();

                    form.OpenElement(62, "div");
                    form.AddAttribute(63, "class", "form-group");
                    form.OpenComponent<SfTextBox>(64);
                    form.AddComponentParameter(65, "Created", EventCallback.Factory.Create<object>(this, AddPasswordIcon));
                    form.AddComponentParameter(66, "Placeholder", "Password");
                    form.AddComponentParameter(67, "FloatLabelType", FloatLabelType.Auto);
                    // The Password input type masks what is typed.
                    form.AddComponentParameter(68, "Type", Syncfusion.Blazor.Inputs.InputType.Password);
                    form.AddComponentParameter(69, "Value", loginModel.Password);
                    form.AddComponentParameter(70, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { loginModel.Password = value; }));
                    form.AddComponentParameter(71, "ValueExpression", (Expression<Func<string>>)(() => loginModel.Password));
                    form.AddComponentReferenceCapture(72, value => TxtPassword = (SfTextBox)value);
                    form.CloseComponent();
                    form.OpenComponent<ValidationMessage<string>>(73);
                    form.AddComponentParameter(74, "For", (Expression<Func<string>>)(() => loginModel.Password));
                    form.CloseComponent();
                    form.CloseElement();

                    form.OpenElement(75, "div");
                    form.AddAttribute(76, "class", "d-flex justify-content-between align-items-center mt-2");
                    form.OpenElement(77, "label");
                    form.AddAttribute(78, "class", "d-flex align-items-center mb-0");
                    form.AddAttribute(79, "style", "color:#737373");
                    form.OpenComponent<InputCheckbox>(80);
                    form.AddComponentParameter(81, "class", "me-1");
                    // The box starts ticked when OnInitializedAsync found a saved user name.
                    form.AddComponentParameter(82, "Value", loginModel.RememberMe);
                    form.AddComponentParameter(83, "ValueChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { loginModel.RememberMe = value; }));
                    form.AddComponentParameter(84, "ValueExpression", (Expression<Func<bool>>)(() => loginModel.RememberMe));
                    form.CloseComponent();
                    form.AddContent(85, "Remember me");
                    form.CloseElement();
                    form.CloseElement();

                    // This submit button makes the EditForm validate before it calls
                    // SubmitStandard.
                    form.AddMarkupContent(86, "<div class=\"text-center mt-2\"><button type=\"submit\" class=\"login-button\">Login</button></div>");
                }));
                builder.CloseComponent();
            }
            else
            {
                // Validation here runs against SSOModel, while the address box and checkbox below
                // read and write loginModel, so an address typed on either tab shows on the other.
                builder.OpenComponent<EditForm>(87);
                builder.AddComponentParameter(88, "Model", SSOModel);
                builder.AddComponentParameter(89, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, SubmitSSO));
                builder.AddComponentParameter(90, "ChildContent", (RenderFragment<EditContext>)(context => form =>
                {
                    form.OpenComponent<DataAnnotationsValidator>(91);
                    form.CloseComponent();
                    form.OpenComponent<ValidationSummary>(92);
                    form.CloseComponent();

                    form.AddMarkupContent(93, "<p style=\"color:#737373\">*Use your organization’s Single Sign-On to log in.</p>");

                    form.OpenElement(94, "div");
                    form.AddAttribute(95, "class", "form-group");
                    form.OpenComponent<SfTextBox>(96);
                    form.AddComponentParameter(97, "Created", EventCallback.Factory.Create<object>(this, AddUrl2Icon));
                    form.AddComponentParameter(98, "Placeholder", "Contract Insight URL");
                    form.AddComponentParameter(99, "FloatLabelType", FloatLabelType.Auto);
                    form.AddComponentParameter(100, "Value", loginModel.Url);
                    form.AddComponentParameter(101, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { loginModel.Url = value; }));
                    form.AddComponentParameter(102, "ValueExpression", (Expression<Func<string>>)(() => loginModel.Url));
                    form.AddComponentReferenceCapture(103, value => TxtUrl2 = (SfTextBox)value);
                    form.CloseComponent();
                    form.OpenComponent<ValidationMessage<string>>(104);
                    form.AddComponentParameter(105, "For", (Expression<Func<string>>)(() => loginModel.Url));
                    form.CloseComponent();
                    form.CloseElement();

                    form.OpenElement(106, "div");
                    form.AddAttribute(107, "class", "d-flex justify-content-between align-items-center mt-2");
                    form.OpenElement(108, "label");
                    form.AddAttribute(109, "class", "d-flex align-items-center mb-0");
                    form.AddAttribute(110, "style", "color:#737373");
                    form.OpenComponent<InputCheckbox>(111);
                    form.AddComponentParameter(112, "class", "me-1");
                    form.AddComponentParameter(113, "Value", loginModel.RememberMe);
                    form.AddComponentParameter(114, "ValueChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { loginModel.RememberMe = value; }));
                    form.AddComponentParameter(115, "ValueExpression", (Expression<Func<bool>>)(() => loginModel.RememberMe));
                    form.CloseComponent();
                    // This is the same RememberMe flag as on the standard tab; SubmitSSO does not
                    // read it, so it only affects storage through a standard login.
                    form.AddContent(116, "Remember Url");
                    form.CloseElement();
                    form.CloseElement();

                    form.OpenElement(117, "div");
                    form.AddAttribute(118, "class", "text-center mt-2");
                    form.OpenElement(119, "button");
                    // Being type button, it does not submit the form, so the onclick calls
                    // SubmitSSO directly without form validation.
                    form.AddAttribute(120, "type", "button");
                    form.AddAttribute(121, "class", "login-button");
                    form.AddAttribute(122, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SubmitSSO));
                    form.OpenElement(123, "span");
                    // The class is empty until SubmitStandard sets the spinner classes, and
                    // nothing resets it.
                    form.AddAttribute(124, "class", _spinnerClass);
                    form.AddAttribute(125, "role", "status");
                    form.AddAttribute(126, "aria-hidden", "true");
                    form.CloseElement();
                    form.AddContent(127, "SIGN IN");
                    form.CloseElement();
                    form.CloseElement();
                }));
                builder.CloseComponent();
            }

            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(128, "<div class=\"external-link-container\"><span class=\"external-link-text\">New to Ixretec?</span>\r\n        <br>\r\n        <a href=\"https://www.vendor.example\" target=\"_blank\" class=\"external-link-anchor\">\r\n            Learn More\r\n        </a></div>");

            builder.CloseElement();
        }

        [Inject]
        private FenviLix.Services.PopupService PopupService { get; set; }
        [Inject]
        private IServiceProvider Services { get; set; }
        [Inject]
        private IJSRuntime JSRuntime { get; set; }
        [Inject]
        private NavigationManager NavManager { get; set; }
        [Inject]
        private AppState AppState { get; set; }
        /// <summary>
        /// Both login paths use it in two steps: GetManifestAsync resolves the typed address, then
        /// GetAuthTokenAsync trades credentials for a token.
        /// </summary>
        [Inject]
        private FenviLix.Services.Interfaces.IAuthService? AuthService { get; set; }
        /// <summary>
        /// Chooses which form renders and which tab looks active; starting true shows the standard
        /// form first.
        /// </summary>
        bool isStandardTab = true;
        string activeTab = "standard"; // default
        void SetActiveTab(string tab) => activeTab = tab;
        [Inject] private IAppService AppService { get; set; }
        /// <summary>
        /// Shared by both forms and by the storage code, so tab switches keep what was typed.
        /// </summary>
        private LoginModel loginModel { get; set; } = new LoginModel();
        private SSOModel SSOModel { get; set; } = new SSOModel();
        /// <summary>
        /// Filled by reference capture when each box renders; TxtUrl, TxtUser and TxtPassword come
        /// from the standard form, TxtUrl2 from the sign-on form.
        /// </summary>
        SfTextBox TxtUrl { get; set; }
        SfTextBox TxtUser { get; set; }
        SfTextBox TxtPassword { get; set; }
        SfTextBox TxtUrl2 { get; set; }
        private string _spinnerClass = "";
        private bool iconUser;
        private bool iconUrl;
        private bool iconPassword;
        /// <summary>
        /// Built over loginModel in OnInitializedAsync and used by SubmitStandard for its own
        /// validation, separate from the context each EditForm creates.
        /// </summary>
        EditContext editcontext;

        protected override async Task OnInitializedAsync()
        {
            editcontext = new EditContext(loginModel);
            // GetAsync yields null for a key never stored, so the ?? turns a first run into empty
            // strings.
            var savedUrl = await SecureStorage.GetAsync("login_url");
            loginModel.Url = savedUrl ?? "";

            var savedUserName = await SecureStorage.GetAsync("login_username");
            loginModel.UserName = savedUserName ?? "";

            // Example: a stored user name of "jdoe" ticks the box; a stored address with no user
            // name leaves it clear.
            loginModel.RememberMe = !string.IsNullOrEmpty(loginModel.UserName);
        }

        private void SetTab(bool IsStandard)
        {
            isStandardTab = IsStandard;
        }
        /// <summary>
        /// Runs as async void from the valid-submit callback, so the callback does not wait for the
        /// storage or network work below.
        /// </summary>
        async void SubmitStandard()
        {
            // Checks loginModel again through editcontext before anything is stored or sent.
            if (editcontext.Validate())
            {

                // A ticked box stores the address and user name, never the password; a clear box
                // removes both keys, so the next start shows blank fields.
                if (loginModel.RememberMe)
                {
                    await SecureStorage.SetAsync("login_url", loginModel.Url ?? "");
                    await SecureStorage.SetAsync("login_username", loginModel.UserName ?? "");
                }
                else
                {
                    SecureStorage.Remove("login_url");
                    SecureStorage.Remove("login_username");
                }

                _spinnerClass = "spinner-border spinner-border-sm";

                string? token = null;
                try
                {
                    // The manifest from the typed address supplies ApiUrl, and the token request
                    // goes there with the literals "password" and "stored-proc" as they stand and
                    // no AuthId.
                    var loginresponse = await AuthService.GetManifestAsync(loginModel.Url);
                    token = await AuthService.GetAuthTokenAsync(loginresponse.ApiUrl, "password", loginModel.UserName, loginModel.Password, "stored-proc", null);
                }
                catch (Exception)
                {
                    // An address that cannot be reached or read gives no token: the login error below shows.
                }
                // A non-null token is the only success test; the token is not kept here, and
                // AppState.Login() records the logged-in state.
                if (token != null)
                {
                    AppState.Login();
                    // forceLoad false navigates inside the app without reloading the page.
                    NavManager.NavigateTo("/data-assistance", false);


                }
                else
                {
                    if (loginErrorDialog != null)
                    {
                        // The dialog shows the same fixed password message whatever failed,
                        // including an address that gave no manifest.
                        await loginErrorDialog.ShowAsync();
                    }
                }
            }
        }
        SfDialog loginErrorDialog;



        /// <summary>
        /// Only hands a ModalPopup built from the current address and NavManager to PopupService;
        /// it awaits nothing and does not read RememberMe.
        /// </summary>
        async Task SubmitSSO()
        {
            ModalPopup popup = new ModalPopup(loginModel.Url, NavManager);
            PopupService.ShowPopup(popup);
        }

        /// <summary>
        /// Bound from the AuthId query string value, so /login?AuthId=...&amp;UserName=... sets
        /// both properties.
        /// </summary>
        [Parameter, SupplyParameterFromQuery]
        public string AuthId { get; set; }

        [Parameter, SupplyParameterFromQuery]
        public string UserName { get; set; }

        /// <summary>
        /// Runs on the first render and on each later parameter change, so every visit with a
        /// non-empty AuthId starts a token exchange; a missing or empty AuthId does nothing.
        /// </summary>
        protected override void OnParametersSet()
        {
            if (!string.IsNullOrEmpty(AuthId))
            {
                ProcessAuthIdToken(AuthId,UserName);
            }
        }
        /// <summary>
        /// Called without awaiting from OnParametersSet. Blazor runs OnParametersSet only after
        /// OnInitializedAsync finishes, so on a fresh page load loginModel.Url already holds the
        /// address read from storage, and that address picks the manifest. The request sends the
        /// "csscustomfp" literal, the query user name, no password and the AuthId.
        /// </summary>
        private async void ProcessAuthIdToken(string AuthId,string UserName)
        {

            var loginresponse = await AuthService.GetManifestAsync(loginModel.Url);
            var token = await AuthService.GetAuthTokenAsync(loginresponse.ApiUrl, "csscustomfp", UserName, null, "stored-proc", AuthId);



            // Success and failure end the same way as a standard login.
            if (token != null)
            {
                AppState.Login();
                NavManager.NavigateTo("/data-assistance", false);


            }
            else
            {
                // If the dialog has not rendered yet, the reference is null and nothing is shown.
                if (loginErrorDialog != null)
                {
                    await loginErrorDialog.ShowAsync();
                }
            }

        }
        /// <summary>
        /// Prepends the icon class to the standard tab's address box; the sign-on tab's box has its
        /// own handler because each box binds a different reference.
        /// </summary>
        private async void AddUrlIcon()
        {
            await this.TxtUrl.AddIconAsync("prepend", "LoginUrl-icon");
            iconUrl = true;
        }
        private async void AddUrl2Icon()
        {
            await this.TxtUrl2.AddIconAsync("prepend", "LoginUrl-icon");
            iconUrl = true;
        }
        /// <summary>
        /// Adds the user icon through TxtUser once the box is created.
        /// </summary>
        private async void AddUserIcon()
        {
            await this.TxtUser.AddIconAsync("prepend", "LoginUser-icon");
            iconUser = true;
        }
        /// <summary>
        /// Adds the password icon through TxtPassword once the box is created.
        /// </summary>
        private async void AddPasswordIcon()
        {
            await this.TxtPassword.AddIconAsync("prepend", "LoginPassword-icon");
            iconPassword = true;
        }
    }
}
