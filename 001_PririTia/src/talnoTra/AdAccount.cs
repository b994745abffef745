/*
 * Carries an ad account's id, name and number, plus its customer's id and name, with no logic of
 * its own.
 */
namespace PririTia.talnoTra {
    internal class AdAccount {
        internal string Id { get; set; }
        internal string Name { get; set; }
        internal string Number { get; set; }
        internal string CustomerId { get; set; }
        internal string CustomerName { get; set; }
    }
}
