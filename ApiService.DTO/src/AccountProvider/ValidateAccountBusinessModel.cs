/*
 * Mutable request naming a card number, PIN and provider whose account should be validated.
 */
using ApiService.DTO.Enums;

namespace ApiService.DTO.AccountProvider
{
    public class ValidateAccountBusinessModel
    {
        public string CardNumber { get; set; }
        public string Pin { get; set; }
        public AccountProviderType Provider { get; set; }
    }
}
