using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log;

namespace JaldeMex.Automation.SoMachineBasic.TransfertTool
{
    /// <summary>
    /// Static console helper that reads a password from the keyboard without echoing the typed
    /// characters.
    /// </summary>
    public static class Password
    {
        private const char MaskPassword = '*';
        private const String MessageAskFoApplicationrPassword = "Application is protected. What is your password?";
        private const String MessageQuitAskPassword = "(Press 'Enter' to validate password or 'Esc' to abort)";


        /// <summary>
        /// Returns null when the user presses Escape and otherwise returns the typed text, which
        /// may be empty if Enter is pressed at once.
        /// </summary>
        private static string ReadPassword(char mask)
        {
            string password = null;
            // These codes are read but never stored. Escape is listed here as well, but the branch
            // above it returns before this filter is reached.
            int[] filteredChar = new int[]
                                     {
                                         0x00,
                                         (int)ConsoleKey.Escape, //1B
                                         (int)ConsoleKey.Tab,    //09
                                         0x0A,
                                     };

            Console.Write("    >");
            var pwd = new Stack<char>();

            // The loop starts with char 0, which the filter drops, so the first real key is read
            // on the first pass. Enter ('\r') ends the loop and is never stored.
            for (var c = (char)0; c != '\r'; c = Console.ReadKey(true).KeyChar)
            {
                if (c == 0x1B)
                {
                    Util.DisplaySubError("Abort");
                    return password;
                }
                else if (c == 0x08)
                {
                    // A backspace on an empty buffer is ignored, so the cursor never moves back
                    // into the prompt.
                    if (pwd.Count > 0)
                    {
                        // Moves the cursor back, overwrites the mask char with a space and moves
                        // back again.
                        Console.Write("\b \b");
                        pwd.Pop();
                    }
                }
                else if (c == 0x7F)
                {
                    // Delete (0x7F) clears the whole buffer, erasing one mask char per stored
                    // char.
                    while (pwd.Count > 0)
                    {
                        Console.Write("\b \b");
                        pwd.Pop();
                    }
                }
                else if (filteredChar.Count<int>(x => c == x) <= 0)
                {
                    pwd.Push(c);
                    Console.Write(mask);
                }
            }
            Console.WriteLine();
            // The stack yields the last char first, so it is reversed to restore typing order. For
            // example, typing "ab" pushes 'a' then 'b', and the reversed array gives "ab".
            return new string(pwd.Reverse<char>().ToArray<char>());
        }

        /// <summary>
        /// uses a surrogate "masking" char to hide the password being typed
        /// </summary>
        public static string ReadPassword()
        {
           Util.DisplaySubAction(MessageAskFoApplicationrPassword);
          Util.DisplaySubAction(MessageQuitAskPassword);
            return ReadPassword(MaskPassword);
        }       
    }
}
