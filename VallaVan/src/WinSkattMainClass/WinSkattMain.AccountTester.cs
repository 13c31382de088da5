using System;
using System.Collections.Generic;

namespace WinSkattMainClass
{
    public partial class WinSkattMain
    {
        /// <summary>
        /// Tests account numbers against comma-separated lists of single accounts and "min-max"
        /// ranges.
        /// </summary>
        public class AccountTester
        {
            /// <summary>
            /// Avgör ifall ett kontos "nummer" är 3000 eller högre
            /// </summary>
            public static bool IsAccountRR(string accountToTest)
            {
                // Only the empty string is rejected here. A first character that is not a digit
                // makes int.Parse throw.
                if (accountToTest == "")
                {
                    return false;
                }
                else
                {
                    // Ta reda på vilken typ av konto det är
                    int prefixID = int.Parse(accountToTest.Substring(0, 1));

                    if (prefixID >= 3)
                    {
                        return true;
                    }
                }
                return false;
            }


            /// <summary>
            /// När account är "accounts" ignoreras blanktecken i "accounts", ska istället användas kommatecken för att skilja
            /// ut olika instruktioner
            /// 
            /// Tillåtna instruktioner:
            /// 
            /// 5000,5010,5020  - true om account har något av talen '5000', '5010' eller '5020'
            /// 5000-5099       - true om account har värde mellan '5000' och '5099'
            /// 
            /// </summary>
            public static bool IsAccountInAccounts(string accountToTest, string accounts)
            {
                // Spaces are removed from both strings, so "5000 - 5099, 6000" equals
                // "5000-5099,6000".
                accountToTest = accountToTest.Replace(" ", "");
                accounts = accounts.Replace(" ", "");

                List<string> instructions = new List<string>();

                // Om 'accounts' innehåller ett ',' finns det flera olika instruktionsalternativ som ska kollas
                // separera alla instruktioner i listan 'instructions'
                if (accounts.Contains(","))
                {
                    // An empty item, as in "5000,,5010", becomes "" and never matches.
                    string[] allInstructions = accounts.Split(',');

                    for (int i = 0; i < allInstructions.Length; i++)
                    {
                        instructions.Add(allInstructions[i]);
                    }
                }
                else
                {
                    // Det finns bara en instruktion (kan vara single eller interval)
                    instructions.Add(accounts);
                }

                // Kolla nu på min/max instruktioner (dvs de med '-' i sig)
                // så fort som det finns något som passar
                // dvs inom ett interval
                for (int i = 0; i < instructions.Count; i++)
                {
                    // Stops at the first instruction that matches.
                    if (Internal_IsAccountInAccounts(accountToTest, instructions[i]))
                    {
                        instructions.Clear();
                        return true;
                    }
                }
                instructions.Clear();
                return false;   // 'accounts' "passade" inte 'accountToTest'
            }

            public static bool Internal_IsAccountInAccounts(string accountToTest, string accounts)
            {
                // Om 'accountToTest' är "" kan det inte existera i ett interval
                // och allt annat funkar inte heller..
                if (accountToTest == "" || accounts == "")
                {
                    return false;
                }

                if (accounts.Contains("-"))
                {
                    // Ett "min-max"-intervall

                    string[] accountsInterval = accounts.Split('-');

                    // Ranges are compared as text, so the length checks keep the account's length
                    // between the lengths of min and max. Example for "5000-5099": "50" is too
                    // short and gives false.
                    if (accountsInterval[1].Length < accountToTest.Length)
                    {
                        return false;
                    }

                    if (accountToTest.Length < accountsInterval[0].Length)
                    {
                        return false;
                    }

                    List<string> tmpArray = new List<string>();
                    tmpArray.Add(accountsInterval[0]);
                    tmpArray.Add(accountsInterval[1]);
                    tmpArray.Add(accountToTest);

                    // Sorts min, max and the account. The account matches if it lands in the
                    // middle. Example: "5050" sorts between "5000" and "5099", so true. "4999"
                    // sorts first, so false.
                    tmpArray.Sort(delegate(string obj0, string obj1)
                    {
                        return obj0.CompareTo(obj1);
                    });

                    // The bounds are inclusive. An account equal to min or max compares equal, so
                    // the middle element still equals it.
                    return tmpArray[1] == accountToTest;
                }
                else
                {
                    // En "singel"-instruktion (ett konto)
                    if (accounts == accountToTest)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
