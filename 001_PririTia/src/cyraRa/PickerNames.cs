// The Constant Contact editors open the connector's pickers under other names; each takes the
// picker's (connector, account or range, from-range) arguments and gives SelectedId after OK.
// AeJybK: the contact lookup of the "get contacts" editor (AejjbW, its field is "contact id").
global using AeJybK = PririTia.cyraRa.ContactIdPicker;
// ConnectorWizard: the contact lookup of the contact reports wizard (WizardContactReports, "contactId").
global using ConnectorWizard = PririTia.cyraRa.ContactIdPicker;
// WizardRefCompute: the list lookup of the contact lists wizard (Ae.aeWzUIBwg, "list id").
global using WizardRefCompute = PririTia.cyraRa.ListIdPicker;
