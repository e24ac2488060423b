namespace JaldeMex.CustomerSoftware.SRP.Report
{
}
