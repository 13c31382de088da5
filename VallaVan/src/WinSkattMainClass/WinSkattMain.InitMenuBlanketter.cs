/*
 * Builds the nested menu data for five menus, with one method each: Huvudblanketter, Kapital,
 * Naringsverksamhet, Tjanst and Ovriga. Each method assigns fresh ArrayList fields and fills
 * numbered sub-lists with MenuItemDescription entries chosen by the value GetTypeOfDeclaration
 * returns. It then appends every sub-list to one outer list in numeric order. The outer list is
 * therefore a list of lists whose positions stay fixed for every declaration type, and a sub-list
 * with no entries for the current type is still added, empty. Each method touches only its own
 * group of fields, so the methods do not depend on one another and can run in any order.
 */
using System.Windows;
using CoreBotManager;
using static CoreFileSerializer.FileSerializer;
using CoreInfo;
using CoreMain;
using CorePrintEngine;
using CoreTableModel;

namespace WinSkattMainClass
{
    public partial class WinSkattMain : MainCore
    {
        /// <summary>
        /// Fills four groups, one per declaration type P1 to P4. A known type fills only its own
        /// group and leaves the other three empty, while any other value fills all four. For
        /// example, for P3 the outer list holds four sub-lists with counts 0, 0, 5, 0.
        /// </summary>
        public void InitMenuHuvudblanketter()
        {
            // Assigning new lists on every call means a second call rebuilds the menu from scratch
            // instead of appending duplicates to the earlier entries.
            _arrayHuvudblanketter = new System.Collections.ArrayList();
            _arrayHuvudblanketter1 = new System.Collections.ArrayList();
            _arrayHuvudblanketter2 = new System.Collections.ArrayList();
            _arrayHuvudblanketter3 = new System.Collections.ArrayList();
            _arrayHuvudblanketter4 = new System.Collections.ArrayList();

            // This switch is the only place where the declaration type affects this menu; it
            // decides which sub-list receives entries.
            switch (GetTypeOfDeclaration())
            {
                case DeclarationType.P1:
                    // Each entry takes a tab-separated label holding the form code and title, an
                    // identifier made of P_ plus the same code, the image path that every entry in
                    // this file shares, and true.
                    _arrayHuvudblanketter1.Add(new MenuItemDescription("1\tInkomstdeklaration\t", "P_1", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    break;
                case DeclarationType.P2:
                    // The order of the Add calls is the order within the group, so P2 entries stay
                    // as 2, R2, 2S, 2005.
                    _arrayHuvudblanketter2.Add(new MenuItemDescription("2\tInkomstdeklaration aktiebolag m.fl.\t\t", "P_2", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayHuvudblanketter2.Add(new MenuItemDescription("R2\tRäkenskapsschema aktiebolag m.fl.\t\t", "P_R2", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayHuvudblanketter2.Add(new MenuItemDescription("2S\tSkattemässiga justeringar aktiebolag m.fl.\t", "P_2S", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayHuvudblanketter2.Add(new MenuItemDescription("2005\tÄndring av basuppgifter\t\t\t\t", "P_2005", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    break;
                case DeclarationType.P3:
                    _arrayHuvudblanketter3.Add(new MenuItemDescription("3\tInkomstdeklaration ideella föreningar, stiftelser m.fl.\t\t", "P_3", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayHuvudblanketter3.Add(new MenuItemDescription("R3\tRäkenskapsschema ideella föreningar, stiftelser m.fl.\t\t", "P_R3", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayHuvudblanketter3.Add(new MenuItemDescription("3S\tSkattemässiga justeringar ideella föreningar, stiftelser m.fl.\t\t", "P_3S", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayHuvudblanketter3.Add(new MenuItemDescription("3K\tKapitalinkomster m.m. ideella föreningar, stiftelser m.fl.\t\t", "P_3K", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayHuvudblanketter3.Add(new MenuItemDescription("3SU\tSärskild uppgift, ideella föreningar, stiftelser m.fl.\t\t", "P_3SU", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    break;
                case DeclarationType.P4:
                    _arrayHuvudblanketter4.Add(new MenuItemDescription("4\tInkomstdeklaration handelsbolag\t\t", "P_4", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayHuvudblanketter4.Add(new MenuItemDescription("R4\tRäkenskapsschema handelsbolag\t\t", "P_R4", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    // Unlike its neighbours, the 4S label pads with spaces around the tab and ends
                    // in spaces; its identifier P_4S follows the usual pattern.
                    _arrayHuvudblanketter4.Add(new MenuItemDescription("4S     \tSkattemässiga justeringar handelsbolag  ", "P_4S", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayHuvudblanketter4.Add(new MenuItemDescription("4DU\tDelägaruppgifter från handelsbolag\t" , "P_4DU", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    break;
                // Any value other than P1 to P4, such as Unknown, lands here and fills every group
                // with the union of the four cases above, giving 14 entries in total.
                default:
                    _arrayHuvudblanketter1.Add(new MenuItemDescription("1\tInkomstdeklaration\t", "P_1", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayHuvudblanketter2.Add(new MenuItemDescription("2\tInkomstdeklaration aktiebolag m.fl.\t\t", "P_2", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayHuvudblanketter2.Add(new MenuItemDescription("R2\tRäkenskapsschema aktiebolag m.fl.\t\t", "P_R2", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayHuvudblanketter2.Add(new MenuItemDescription("2S\tSkattemässiga justeringar aktiebolag m.fl.\t", "P_2S", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayHuvudblanketter2.Add(new MenuItemDescription("2005\tÄndring av basuppgifter\t\t\t\t", "P_2005", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));

                    _arrayHuvudblanketter3.Add(new MenuItemDescription("3\tInkomstdeklaration ideella föreningar, stiftelser m.fl.\t\t", "P_3", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayHuvudblanketter3.Add(new MenuItemDescription("R3\tRäkenskapsschema ideella föreningar, stiftelser m.fl.\t\t", "P_R3", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayHuvudblanketter3.Add(new MenuItemDescription("3S\tSkattemässiga justeringar ideella föreningar, stiftelser m.fl.\t\t", "P_3S", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayHuvudblanketter3.Add(new MenuItemDescription("3K\tKapitalinkomster m.m. ideella föreningar, stiftelser m.fl.\t\t", "P_3K", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayHuvudblanketter3.Add(new MenuItemDescription("3SU\tSärskild uppgift, ideella föreningar, stiftelser m.fl.\t\t", "P_3SU", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));

                    _arrayHuvudblanketter4.Add(new MenuItemDescription("4\tInkomstdeklaration handelsbolag\t\t", "P_4", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayHuvudblanketter4.Add(new MenuItemDescription("R4\tRäkenskapsschema handelsbolag\t\t", "P_R4", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayHuvudblanketter4.Add(new MenuItemDescription("4S     \tSkattemässiga justeringar handelsbolag  ", "P_4S", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayHuvudblanketter4.Add(new MenuItemDescription("4DU\tDelägaruppgifter från handelsbolag\t" , "P_4DU", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    break;
            }

            // Sub-lists are appended in the fixed order 1 to 4. Index 0 of the outer list
            // therefore always holds the P1 group and index 3 the P4 group, even when they are
            // empty.
            _arrayHuvudblanketter.Add(_arrayHuvudblanketter1);
            _arrayHuvudblanketter.Add(_arrayHuvudblanketter2);
            _arrayHuvudblanketter.Add(_arrayHuvudblanketter3);
            _arrayHuvudblanketter.Add(_arrayHuvudblanketter4);
        }
        /// <summary>
        /// Builds seven groups in two stages. The switch places K-form entries by declaration type,
        /// and the block after it adds the numbered 21xx entries to group 7 for every type except
        /// P2 and P4. Group 4 is filled nowhere in this method, so it always enters the outer list
        /// empty, which keeps groups 5 to 7 at indexes 4 to 6.
        /// </summary>
        public void InitMenuKapital()
        {
            _arrayKapital = new System.Collections.ArrayList();
            _arrayKapital1 = new System.Collections.ArrayList();
            _arrayKapital2 = new System.Collections.ArrayList();
            _arrayKapital3 = new System.Collections.ArrayList();
            _arrayKapital4 = new System.Collections.ArrayList();
            _arrayKapital5 = new System.Collections.ArrayList();
            _arrayKapital6 = new System.Collections.ArrayList();
            _arrayKapital7 = new System.Collections.ArrayList();

            switch (GetTypeOfDeclaration())
            {
                // P1 uses groups 1, 2, 3, 5 and 6 for twelve K-form entries in total, the same set
                // the default branch adds.
                case DeclarationType.P1:
                    _arrayKapital1.Add(new MenuItemDescription("K2\tSlutligt uppskov\t", "P_K2", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayKapital2.Add(new MenuItemDescription("K4\tFörsäljning av värdepapper\t", "P_K4", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayKapital3.Add(new MenuItemDescription("K5\tFörsäljning av småhus\t\t\t", "P_K5", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayKapital3.Add(new MenuItemDescription("K6\tFörsäljning av bostadsrätt\t\t", "P_K6", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayKapital3.Add(new MenuItemDescription("K7\tFörsäljning av näringsfastighet\t\t", "P_K7", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayKapital3.Add(new MenuItemDescription("K8\tFörsäljning av näringsbostadsrätt\t", "P_K8", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayKapital5.Add(new MenuItemDescription("K10\tDelägare i fåmansföretag, kvalificerade andelar\t\t\t\t", "P_K10", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayKapital5.Add(new MenuItemDescription("K10A\tKvalificerade konvertibler, optioner, vinstandelsbevis m.m.\t\t" , "P_K10A", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayKapital5.Add(new MenuItemDescription("K12\tUtdelning/Kapitalvinst - ej kvalificerade andelar i onoterade företag\t", "P_K12", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayKapital5.Add(new MenuItemDescription("K13\tAndelsbyte, kvalificerade andelar\t\t\t\t\t", "P_K13", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayKapital6.Add(new MenuItemDescription("K15A\tAvyttring av andel i handelsbolag\t\t\t\t\t", "P_K15A", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayKapital6.Add(new MenuItemDescription( "K15B\tAvyttring av andel i handelsbolag som redovisas i näringsverksamhet\t" , "P_K15B", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    break;
                // P2 gets only K7 and K8 in group 3. Because the block after the switch also skips
                // P2, every other group stays empty.
                case DeclarationType.P2:
                    _arrayKapital3.Add(new MenuItemDescription("K7\tFörsäljning av näringsfastighet\t\t", "P_K7", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayKapital3.Add(new MenuItemDescription("K8\tFörsäljning av näringsbostadsrätt\t", "P_K8", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    break;
                // P3 matches P1 without K2, K10 and K13. This leaves group 1 empty and group 5
                // with only K10A and K12.
                case DeclarationType.P3:
                    _arrayKapital2.Add(new MenuItemDescription("K4\tFörsäljning av värdepapper\t", "P_K4", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayKapital3.Add(new MenuItemDescription("K5\tFörsäljning av småhus\t\t\t", "P_K5", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayKapital3.Add(new MenuItemDescription("K6\tFörsäljning av bostadsrätt\t\t", "P_K6", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayKapital3.Add(new MenuItemDescription("K7\tFörsäljning av näringsfastighet\t\t", "P_K7", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayKapital3.Add(new MenuItemDescription("K8\tFörsäljning av näringsbostadsrätt\t", "P_K8", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));

                    _arrayKapital5.Add(new MenuItemDescription("K10A\tKvalificerade konvertibler, optioner, vinstandelsbevis m.m.\t\t" , "P_K10A", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayKapital5.Add(new MenuItemDescription("K12\tUtdelning/Kapitalvinst - ej kvalificerade andelar i onoterade företag\t", "P_K12", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayKapital6.Add(new MenuItemDescription("K15A\tAvyttring av andel i handelsbolag\t\t\t\t\t", "P_K15A", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayKapital6.Add(new MenuItemDescription( "K15B\tAvyttring av andel i handelsbolag som redovisas i näringsverksamhet\t", "P_K15B", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    break;
                // P4 receives 2197 in group 7 here because the block after the switch excludes P4.
                // Keeping 2197 in only one of the two places for each type is what prevents a
                // duplicate entry.
                case DeclarationType.P4:
                    _arrayKapital3.Add(new MenuItemDescription("K7\tFörsäljning av näringsfastighet\t\t", "P_K7", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayKapital3.Add(new MenuItemDescription("K8\tFörsäljning av näringsbostadsrätt\t", "P_K8", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayKapital7.Add(new MenuItemDescription("2197\tFörbättringsutgifter\t\t\t", "P_2197", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    break;
                // Any other value, such as Unknown, gets exactly the P1 set, and then also passes
                // the test below.
                default:
                    _arrayKapital1.Add(new MenuItemDescription("K2\tSlutligt uppskov\t", "P_K2", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayKapital2.Add(new MenuItemDescription("K4\tFörsäljning av värdepapper\t", "P_K4", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayKapital3.Add(new MenuItemDescription("K5\tFörsäljning av småhus\t\t\t", "P_K5", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayKapital3.Add(new MenuItemDescription("K6\tFörsäljning av bostadsrätt\t\t", "P_K6", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayKapital3.Add(new MenuItemDescription("K7\tFörsäljning av näringsfastighet\t\t", "P_K7", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayKapital3.Add(new MenuItemDescription("K8\tFörsäljning av näringsbostadsrätt\t", "P_K8", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayKapital5.Add(new MenuItemDescription("K10\tDelägare i fåmansföretag, kvalificerade andelar\t\t\t\t", "P_K10", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayKapital5.Add(new MenuItemDescription("K10A\tKvalificerade konvertibler, optioner, vinstandelsbevis m.m.\t\t" , "P_K10A", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayKapital5.Add(new MenuItemDescription("K12\tUtdelning/Kapitalvinst - ej kvalificerade andelar i onoterade företag\t", "P_K12", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayKapital5.Add(new MenuItemDescription("K13\tAndelsbyte, kvalificerade andelar\t\t\t\t\t", "P_K13", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayKapital6.Add(new MenuItemDescription("K15A\tAvyttring av andel i handelsbolag\t\t\t\t\t", "P_K15A", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayKapital6.Add(new MenuItemDescription( "K15B\tAvyttring av andel i handelsbolag som redovisas i näringsverksamhet\t" , "P_K15B", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    break;
            }

            // Runs for P1, P3 and any value that reaches default. The nested P3 tests drop 2192
            // and 2199 while keeping the remaining entries in order. Worked counts for group 7: P1
            // gets 6 entries (2110B, 2191, 2192, 2197, 2198, 2199), P3 gets 4 (2110B, 2191, 2197,
            // 2198), P4 gets only the 2197 from the switch, and P2 gets none.
            if (GetTypeOfDeclaration() != DeclarationType.P2 && GetTypeOfDeclaration() != DeclarationType.P4)
            {
                _arrayKapital7.Add(new MenuItemDescription("2110B\tOmräknat omkostnadsbelopp\t\t", "P_2110B", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                // The 2191 label pads with spaces instead of tabs, as does 2192 below.
                _arrayKapital7.Add(new MenuItemDescription("2191\tSkuld i utländsk valuta\t        ", "P_2191", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));

                // Only P3 is excluded here, because P2 and P4 never reach this point.
                if (GetTypeOfDeclaration() != DeclarationType.P3)
                {
                    _arrayKapital7.Add(new MenuItemDescription("2192\tÖvriga personliga tillgångar    ", "P_2192", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                }

                // 2197 sits between the two P3 tests, so for P3 it directly follows 2191, and for
                // P1 it follows 2192.
                _arrayKapital7.Add(new MenuItemDescription("2197\tFörbättringsutgifter\t\t\t", "P_2197", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                _arrayKapital7.Add(new MenuItemDescription("2198\tGenomsnittligt omkostnadsbelopp\t", "P_2198", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));

                if (GetTypeOfDeclaration() != DeclarationType.P3)
                {
                    _arrayKapital7.Add( new MenuItemDescription("2199\tUthyrning m.m.\t\t\t\t", "P_2199", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                }
            }

            // All seven sub-lists are appended even when empty, so group 7 is always at index 6
            // and the outer list always has seven elements.
            _arrayKapital.Add(_arrayKapital1);
            _arrayKapital.Add(_arrayKapital2);
            _arrayKapital.Add(_arrayKapital3);
            _arrayKapital.Add(_arrayKapital4);
            _arrayKapital.Add(_arrayKapital5);
            _arrayKapital.Add(_arrayKapital6);
            _arrayKapital.Add(_arrayKapital7);
        }
        /// <summary>
        /// Builds six groups. Group 5 is never filled, so it stays empty and keeps group 6 at index
        /// 5. Groups 1, 2 and 6 receive entries only for P1 and for values that reach default.
        /// </summary>
        public void InitMenuNaringsverksamhet()
        {
            _arrayNaringsverksamhet = new System.Collections.ArrayList();
            _arrayNaringsverksamhet1 = new System.Collections.ArrayList();
            _arrayNaringsverksamhet2 = new System.Collections.ArrayList();
            _arrayNaringsverksamhet3 = new System.Collections.ArrayList();
            _arrayNaringsverksamhet4 = new System.Collections.ArrayList();
            _arrayNaringsverksamhet5 = new System.Collections.ArrayList();
            _arrayNaringsverksamhet6 = new System.Collections.ArrayList();

            switch (GetTypeOfDeclaration())
            {
                // P1 fills groups 1, 2, 3, 4 and 6 with eight entries. It gets N3A in group 2 but
                // not N3B.
                case DeclarationType.P1:
                    _arrayNaringsverksamhet1.Add(new MenuItemDescription("NE\tInkomst av näringsverksamhet, Enskild näringsidkare\t\t", "P_NE", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayNaringsverksamhet1.Add(new MenuItemDescription("NEA\tInkomst av näringsverksamhet, Enskild näringsidkare (underverksamhet)", "P_NEA", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayNaringsverksamhet1.Add(new MenuItemDescription("2150\tFörenklat årsbokslut\t\t\t\t\t\t", "P_2150", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayNaringsverksamhet2.Add(new MenuItemDescription("N3A\tAndel i handelsbolag - Fysisk person och dödsbo\t\t", "P_N3A", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayNaringsverksamhet3.Add(new MenuItemDescription("N4\tUppskov näringsverksamhet\t\t\t", "P_N4", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayNaringsverksamhet4.Add(new MenuItemDescription("N7\tÖvertagande av fonder och fördelningsbelopp", "P_N7", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayNaringsverksamhet4.Add(new MenuItemDescription("N8\tSkogsavdrag\t\t\t\t", "P_N8", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    // This label separates code and title with a space rather than a tab, unlike
                    // most entries in this method.
                    _arrayNaringsverksamhet6.Add(new MenuItemDescription("2196 Räntefördelning och expansionsfond", "P_2196", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    break;
                // The empty P2 label falls through to P3, so both types get the same four entries:
                // N3B and N4 in group 3, and N7 and N8 in group 4.
                case DeclarationType.P2:
                case DeclarationType.P3:
                    _arrayNaringsverksamhet3.Add(new MenuItemDescription( "N3B\tAndel i handelsbolag - Juridisk person, ej dödsbo", "P_N3B", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayNaringsverksamhet3.Add(new MenuItemDescription("N4\tUppskov näringsverksamhet\t\t\t", "P_N4", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayNaringsverksamhet4.Add(new MenuItemDescription("N7\tÖvertagande av fonder och fördelningsbelopp", "P_N7", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayNaringsverksamhet4.Add(new MenuItemDescription("N8\tSkogsavdrag\t\t\t\t", "P_N8", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    break;
                // P4 gets the P2/P3 set without N4, giving three entries and leaving only N3B in
                // group 3.
                case DeclarationType.P4:
                    _arrayNaringsverksamhet3.Add(new MenuItemDescription( "N3B\tAndel i handelsbolag - Juridisk person, ej dödsbo", "P_N3B", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayNaringsverksamhet4.Add(new MenuItemDescription("N7\tÖvertagande av fonder och fördelningsbelopp", "P_N7", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayNaringsverksamhet4.Add(new MenuItemDescription("N8\tSkogsavdrag\t\t\t\t", "P_N8", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    break;
                // Default is the union of P1 and the P2/P3 case, with nine entries in total. N3A
                // is in group 2, and N3B comes ahead of N4 in group 3.
                default:
                    _arrayNaringsverksamhet1.Add(new MenuItemDescription("NE\tInkomst av näringsverksamhet, Enskild näringsidkare\t\t", "P_NE", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayNaringsverksamhet1.Add(new MenuItemDescription("NEA\tInkomst av näringsverksamhet, Enskild näringsidkare (underverksamhet)", "P_NEA", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayNaringsverksamhet1.Add(new MenuItemDescription("2150\tFörenklat årsbokslut\t\t\t\t\t\t", "P_2150", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayNaringsverksamhet2.Add(new MenuItemDescription("N3A\tAndel i handelsbolag - Fysisk person och dödsbo\t\t", "P_N3A", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayNaringsverksamhet3.Add(new MenuItemDescription( "N3B\tAndel i handelsbolag - Juridisk person, ej dödsbo", "P_N3B", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayNaringsverksamhet3.Add(new MenuItemDescription("N4\tUppskov näringsverksamhet\t\t\t", "P_N4", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayNaringsverksamhet4.Add(new MenuItemDescription("N7\tÖvertagande av fonder och fördelningsbelopp", "P_N7", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayNaringsverksamhet4.Add(new MenuItemDescription("N8\tSkogsavdrag\t\t\t\t", "P_N8", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayNaringsverksamhet6.Add(new MenuItemDescription("2196 Räntefördelning och expansionsfond", "P_2196", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    break;
            }

            // The six sub-lists are appended in fixed order. For P2, P3 and P4, the first, second,
            // fifth and sixth are empty.
            _arrayNaringsverksamhet.Add(_arrayNaringsverksamhet1);
            _arrayNaringsverksamhet.Add(_arrayNaringsverksamhet2);
            _arrayNaringsverksamhet.Add(_arrayNaringsverksamhet3);
            _arrayNaringsverksamhet.Add(_arrayNaringsverksamhet4);
            _arrayNaringsverksamhet.Add(_arrayNaringsverksamhet5);
            _arrayNaringsverksamhet.Add(_arrayNaringsverksamhet6);
        }
        /// <summary>
        /// Has a single group, so the outer list always holds exactly one sub-list. That sub-list
        /// holds T1 and T2 for P1 and default, and is empty for P2, P3 and P4.
        /// </summary>
        public void InitMenuTjanst()
        {
            _arrayTjanst = new System.Collections.ArrayList();
            _arrayTjanst1 = new System.Collections.ArrayList();

            switch (GetTypeOfDeclaration())
            {
                case DeclarationType.P1:
                    // The T1 and T2 labels use a space after the code instead of a tab and end
                    // with a trailing space.
                    _arrayTjanst1.Add(new MenuItemDescription("T1 Inkomst av tjänst där egenavgifter m.m. ska betalas ", "P_T1", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayTjanst1.Add(new MenuItemDescription("T2 Inkomst av tjänst - inkomstgivande hobby " , "P_T2", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    break;
                // These explicit empty cases keep P2 to P4 out of the default branch. Without
                // them, those types would receive the T1 and T2 entries.
                case DeclarationType.P2:
                    break;
                case DeclarationType.P3:
                    break;
                case DeclarationType.P4:
                    break;
                default:
                    _arrayTjanst1.Add(new MenuItemDescription("T1 Inkomst av tjänst där egenavgifter m.m. ska betalas ", "P_T1", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    _arrayTjanst1.Add(new MenuItemDescription("T2 Inkomst av tjänst - inkomstgivande hobby " , "P_T2", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                    break;
            }

            // The sub-list is appended even when it is empty, so the outer list's count is 1 for
            // every type.
            _arrayTjanst.Add(_arrayTjanst1);
        }
        /// <summary>
        /// Uses no switch. Most entries are added unconditionally, and a single test adds the rest
        /// only for P1 and Unknown. Groups 1, 3 and 7 are never filled, so they enter the outer
        /// list empty at indexes 0, 2 and 6.
        /// </summary>
        public void InitMenuOvriga()
        {
            _arrayOvriga = new System.Collections.ArrayList();
            _arrayOvriga1 = new System.Collections.ArrayList();
            _arrayOvriga2 = new System.Collections.ArrayList();
            _arrayOvriga3 = new System.Collections.ArrayList();
            _arrayOvriga4 = new System.Collections.ArrayList();
            _arrayOvriga5 = new System.Collections.ArrayList();
            _arrayOvriga6 = new System.Collections.ArrayList();
            _arrayOvriga7 = new System.Collections.ArrayList();

            // 4305 is added for every type and before the conditional block, so it is always the
            // first entry in group 2.
            _arrayOvriga2.Add(new MenuItemDescription( "4305\tAnsökan - Anstånd med betalning av skatt - Betalningssvårigheter", "P_4305", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
            // This test names P1 and Unknown explicitly, whereas the switches in the other methods
            // send every unlisted value to default. Worked example: for P1, group 2 holds 4305,
            // 4318 and 4350, and group 4 holds two entries. For P2, group 2 holds only 4305 and
            // group 4 is empty.
            if (GetTypeOfDeclaration() == DeclarationType.P1 || GetTypeOfDeclaration() == DeclarationType.Unknown)
            {
                _arrayOvriga2.Add(new MenuItemDescription("4318\tAnsökan - Förtidsåterbetalning av skatt\t\t\t", "P_4318", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                _arrayOvriga2.Add( new MenuItemDescription("4350\tAnsökan - Särskild inkomstskatt för utomlands bosatta\t", "P_4350", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));

                // 4805 and 4805NY are separate entries with distinct identifiers, and both go into
                // group 4 in this order.
                _arrayOvriga4.Add(new MenuItemDescription("4805\tFörenklad arbetsgivardeklaration 2013\t", "P_4805", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
                _arrayOvriga4.Add(new MenuItemDescription("4805NY\tFörenklad arbetsgivardeklaration 2014\t", "P_4805NY", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
            }

            // Groups 5 and 6 are filled for every declaration type, with three entries in group 5
            // and five in group 6.
            _arrayOvriga5.Add(new MenuItemDescription("4813\tBegäran - Utbetalningsspärr/tilläggsdebitering\t", "P_4813", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
            _arrayOvriga5.Add(new MenuItemDescription( "4311\tAnsökan - Anstånd med betalning av skatt - Omprövning", "P_4311", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
            _arrayOvriga5.Add(new MenuItemDescription("6891\tBegäran om omprövning", "P_6891", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));

            // The KUSAM and KU labels separate code and title with a single space and carry no tab
            // padding.
            _arrayOvriga6.Add(new MenuItemDescription("KUSAM Sammandrag kontrolluppgifter", "P_KUSAM", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
            _arrayOvriga6.Add(new MenuItemDescription("KU10 Från arbetsgivare m.fl.", "P_KU10", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
            _arrayOvriga6.Add(new MenuItemDescription("KU20 Ränteinkomst", "P_KU20", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
            _arrayOvriga6.Add(new MenuItemDescription("KU25 Ränteutgift", "P_KU25", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));
            _arrayOvriga6.Add(new MenuItemDescription("KU31 Utdelning m.m. på delägarrätter", "P_KU31", "/Resources/Images/Bilaga_blankett_vit_16.png" , true));

            // The seven sub-lists are appended in fixed order. For P2 to P4, this gives four empty
            // groups (1, 3, 4 and 7), 4305 alone in group 2, and the always-filled groups 5 and 6.
            _arrayOvriga.Add(_arrayOvriga1);
            _arrayOvriga.Add(_arrayOvriga2);
            _arrayOvriga.Add(_arrayOvriga3);
            _arrayOvriga.Add(_arrayOvriga4);
            _arrayOvriga.Add(_arrayOvriga5);
            _arrayOvriga.Add(_arrayOvriga6);
            _arrayOvriga.Add(_arrayOvriga7);
        }
    }
}
