namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification
{
    /// <summary>
    /// Asks the user a question or tells them something; msgId names a known question.
    /// </summary>
    public interface INotifyUser
    {
        QuestionResponses Ask(string question, QuestionResponses possibleResponses, int msgId = 0);

        void Display(string message, InformationLevel level);
    }
}
