namespace TransfertTool
{
    using System;
    using System.Collections.Generic;

    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;

    using JaldeMex.Automation.SoMachineBasic.Entities;
    using JaldeMex.Automation.SoMachineBasic.TransfertTool;

    /// <summary>
    /// Console implementation of INotifyUser, which asks questions through standard input.
    /// </summary>
    class UserNotification : INotifyUser
    {
        public QuestionResponses Ask(string question, QuestionResponses possibleResponses, int msgId = 0)
        {
            // This message ID is always confirmed without asking the user.
            if (msgId == 42000087)
            {
                return QuestionResponses.Yes;
            }
            QuestionResponses response = QuestionResponses.None;
            List<string> lYes = new List<string> { "y", "ok" };
            List<string> lNo = new List<string> { "n", "ko" };
            // Asks again until the user types a word from either list; it never returns None.
            while (response == QuestionResponses.None)
            {
                Console.ForegroundColor = ConsoleColor.Cyan;
                Console.WriteLine("    " + question);
                Console.ForegroundColor = ConsoleColor.Cyan;
                Console.WriteLine(string.Format("{0}(Type '{1}' to confirm, '{2}' to cancel)", "    ", string.Join("' or '", lYes.ToArray()), string.Join("' or '", lNo.ToArray())));
                Console.Write("    >");
                Console.ResetColor();

                // ReadLine returns null at end of input, so a redirected input that runs out is
                // treated as a cancel.
                string answer = Console.ReadLine();
                if (answer == null)
                {
                    return QuestionResponses.No;
                }
                // Matching ignores case but not surrounding spaces, so " y" is rejected.
                if (lYes.Contains(answer.ToLower()))
                {
                    response = QuestionResponses.Yes;
                }
                else if (lNo.Contains(answer.ToLower()))
                {
                    response = QuestionResponses.No;
                }
                else
                {
                    Util.DisplaySubWarning("Bad Key. Try again.", insertLineBefore: true);
                }
            }

            return response;
        }

        public void Display(string message, InformationLevel level)
        {
            Console.WriteLine(level + ": " + message);
        }
    }
}
