/*
 * Holds the login form's input: data annotations require URL, user name and password with these
 * messages, and RememberMe is optional. SSOModel carries only a URL.
 */
using System.ComponentModel.DataAnnotations;

namespace FenviLix.Models
{
    public class LoginModel
    {
        [Required(ErrorMessage = "Contract Insight URL is required")]
        public string Url { get; set; }

        [Required(ErrorMessage = "Username is required")]
        public string UserName { get; set; }

        [Required(ErrorMessage = "Password is required")]
        public string Password { get; set; }

        public bool RememberMe { get; set; }
    }

    public class SSOModel
    {
        public string Url { get; set; }
    }
}
