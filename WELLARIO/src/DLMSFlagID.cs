namespace SmartBillMBUSWizard
{
    /// <summary>
    /// An entry of the main form's DLMS flag ID list.
    /// </summary>
    public class DLMSFlagID
    {
    }
}
