// Stand-in for the CSSAPI sign-in: the manifest (every licence flag "No"), the token endpoint (grant "password"
// checks the seed users; grant "csscustomfp" takes an AuthId its SSO page issued) and the SSO page, which signs in
// the identity provider's current user (setting SsoUser) and sends the browser back with AuthId and UserName.
// CSSAPI requests must carry the token it issued.
using System.Collections.Concurrent;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Text;
using Microsoft.IdentityModel.Tokens;

namespace CssApi;

public static class SignIn
{
    static readonly ConcurrentDictionary<string, string> authIds = new();

    public static void MapSignIn(this WebApplication app)
    {
        var key = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(app.Configuration["TokenKey"] ?? "stand-in CSSAPI token signing key, 256 bits"));
        var store = app.Services.GetRequiredService<Store>();

        app.MapGet("/manifest", (HttpRequest request) => new Dictionary<string, string>
        {
            ["LoginType"] = "Standard", ["ApiUrl"] = $"{request.Scheme}://{request.Host}", ["CiVersion"] = "stand-in",
            ["POModule"] = "No", ["SolicitationModule"] = "No", ["DocCollabModule"] = "No", ["MassSignJobsModule"] = "No",
            ["VisdomPlusComponent"] = "No", ["ExternalEsignConnector"] = "No", ["OFACFeedConnector"] = "No",
            ["SAMFeedConnector"] = "No", ["DNBFeedConnector"] = "No", ["BackupManagerComponent"] = "No",
        });

        app.MapPost("/token", (HttpRequest request) =>
        {
            var form = request.Form;
            var user = store.Users.FirstOrDefault(u => string.Equals(u.UserName, form["username"], StringComparison.OrdinalIgnoreCase));
            var granted = form["grant_type"] == "password" ? user != null && user.Password == form["password"]
                : form["grant_type"] == "csscustomfp" && authIds.TryRemove(form["authid"].ToString(), out var ssoUser) && user?.UserName == ssoUser;
            if (!granted)
                return Results.BadRequest(new { error = "invalid_grant" });
            var token = new JwtSecurityToken(claims: new[] { new Claim("unique_name", user.UserName), new Claim("EmpID", user.EmpID) },
                expires: DateTime.UtcNow.AddHours(8), signingCredentials: new SigningCredentials(key, SecurityAlgorithms.HmacSha256));
            return Results.Json(new { access_token = new JwtSecurityTokenHandler().WriteToken(token), token_type = "bearer", expires_in = 28800 });
        });

        app.MapGet("/sso", (string ReturnUrl) =>
        {
            var user = app.Configuration["SsoUser"] ?? store.Users[0].UserName;
            var authId = Guid.NewGuid().ToString("N");
            authIds[authId] = user;
            return Results.Redirect($"{ReturnUrl}?AuthId={authId}&UserName={Uri.EscapeDataString(user)}");
        });

        var validation = new TokenValidationParameters { IssuerSigningKey = key, ValidateIssuer = false, ValidateAudience = false };
        app.Use(async (context, next) =>
        {
            var header = context.Request.Headers.Authorization.ToString();
            if (context.Request.Path.StartsWithSegments("/CSSAPI") && !(header.StartsWith("Bearer ")
                && (await new JwtSecurityTokenHandler().ValidateTokenAsync(header[7..], validation)).IsValid))
            {
                context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                return;
            }
            await next();
        });
    }
}
