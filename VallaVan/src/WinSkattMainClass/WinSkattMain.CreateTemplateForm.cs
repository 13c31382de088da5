/*
 * Maps a numeric page value to a new instance of the matching form class and returns it as a
 * CommonWinSkattFunctions.WinSkattForm, or null when no case matches. One switch over the page
 * value picks the concrete class, and every branch passes the same two arguments (pageNo, multNo)
 * to that class's constructor. When a form was created, the method sets three properties on it:
 * FormNo, derived through CoreMainForm.MainForm.PageNoToFormNo, plus MultNo and PageNo. Each call
 * builds a fresh object with no caching, so callers own the result and must handle null for
 * unknown page values.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml.Schema;

using CoreMain;

namespace WinSkattMainClass
{
    public partial class WinSkattMain : CoreMain.MainCore
    {
        /// <summary>
        /// formularobjekten skapas med rätt klass och General är fyllt.
        /// </summary>
        public CommonWinSkattFunctions.WinSkattForm CreateTemplateForm(long pageNo, long multNo)
        {
            // Starts as null because the switch below has no default branch. A pageNo that matches
            // no case label leaves it null, and that null is what the guard after the switch tests
            // and what the method returns. C# definite assignment also needs the variable to have
            // a value before that read, so removing this initialiser would not compile.
            CommonWinSkattFunctions.WinSkattForm form = null;

            // Matching is by exact equality against constant long labels, with no ranges or
            // fallthrough. For example, 186000 picks P_N7_1, but 186001 or 185999 matches nothing
            // and yields null. C# rejects duplicate labels at compile time, so a page value can
            // appear in only one case. The textual order of the cases has no effect on which one
            // is chosen.
            switch (pageNo)
            {
                // Every branch has the same shape: construct one class from the Forms namespace
                // with (pageNo, multNo), then break. Each of those classes must therefore have a
                // constructor taking two long values (or compatible parameters), and must convert
                // to CommonWinSkattFunctions.WinSkattForm, or the assignment to form would not
                // compile.
                case 1000:
                    form = new Forms.P_BILAGEHANTERARE_1(pageNo, multNo);
                    break;
                // Where a class name ends in _2, its label is the _1 label plus 5. Here 1000 gives
                // P_BILAGEHANTERARE_1 and 1005 gives P_BILAGEHANTERARE_2. Values in between, such
                // as 1001 through 1004, have no case and produce null.
                case 1005:
                    form = new Forms.P_BILAGEHANTERARE_2(pageNo, multNo);
                    break;
                // 3000 has a single class and no neighbour at 3005. A call with pageNo 3005
                // therefore falls through the whole switch and returns null, even though 3000
                // exists.
                case 3000:
                    form = new Forms.P_FTGSBASUPPG_1(pageNo, multNo);
                    break;
                // The same step of 5 applies at 102000 and 102005, giving P_1_1 and P_1_2. The
                // next block, 103000 and 103005, repeats the pattern for the P_1M classes. So a
                // page value with a last digit of 0 or 5 is not enough on its own; the exact value
                // must be listed.
                case 102000:
                    form = new Forms.P_1_1(pageNo, multNo);
                    break;
                case 102005:
                    form = new Forms.P_1_2(pageNo, multNo);
                    break;
                case 103000:
                    form = new Forms.P_1M_1(pageNo, multNo);
                    break;
                case 103005:
                    form = new Forms.P_1M_2(pageNo, multNo);
                    break;
                // From here on, many labels are a multiple of 1000 with only a _1 class, such as
                // 110000 for P_2199_1 and 115000 for P_K7_1. A caller that adds 5 to one of these,
                // for example 110005, gets null back because no such case exists.
                case 110000:
                    form = new Forms.P_2199_1(pageNo, multNo);
                    break;
                case 115000:
                    form = new Forms.P_K7_1(pageNo, multNo);
                    break;
                case 120000:
                    form = new Forms.P_K15A_1(pageNo, multNo);
                    break;
                case 125000:
                    form = new Forms.P_ANVANDARINFO_1(pageNo, multNo);
                    break;
                // Labels are not contiguous. 125000 and 126000 are adjacent, but between 126000
                // and 135000 no label is listed, so any pageNo in that gap, such as 130000,
                // matches nothing.
                case 126000:
                    form = new Forms.P_2005_1(pageNo, multNo);
                    break;
                case 135000:
                    form = new Forms.P_2_1(pageNo, multNo);
                    break;
                case 136000:
                    form = new Forms.P_R2_1(pageNo, multNo);
                    break;
                // 136000 and 136005 map to P_R2_1 and P_R2_2. The same +5 step from the first
                // label to the second holds for the other two-class groups in this switch, such as
                // 141000/141005 for P_R4 and 180000/180005 for P_K5.
                case 136005:
                    form = new Forms.P_R2_2(pageNo, multNo);
                    break;
                case 137000:
                    form = new Forms.P_2S_1(pageNo, multNo);
                    break;
                case 140000:
                    form = new Forms.P_4_1(pageNo, multNo);
                    break;
                case 141000:
                    form = new Forms.P_R4_1(pageNo, multNo);
                    break;
                case 141005:
                    form = new Forms.P_R4_2(pageNo, multNo);
                    break;
                case 142000:
                    form = new Forms.P_FOLJEBREVREKO_1(pageNo, multNo);
                    break;
                case 143000:
                    form = new Forms.P_CHECKLISTAINK1_1(pageNo, multNo);
                    break;
                case 144000:
                    form = new Forms.P_CHECKLISTAINK2_1(pageNo, multNo);
                    break;
                case 145000:
                    form = new Forms.P_4DU_1(pageNo, multNo);
                    break;
                case 146000:
                    form = new Forms.P_CHECKLISTAINK3_1(pageNo, multNo);
                    break;
                case 147000:
                    form = new Forms.P_CHECKLISTAINK4_1(pageNo, multNo);
                    break;
                // 170000 stands alone for P_ARSMOMS_1. The labels jump straight from 147000 to
                // 170000, so values such as 150000 or 160000 return null.
                case 170000:
                    form = new Forms.P_ARSMOMS_1(pageNo, multNo);
                    break;
                case 180000:
                    form = new Forms.P_K5_1(pageNo, multNo);
                    break;
                case 180005:
                    form = new Forms.P_K5_2(pageNo, multNo);
                    break;
                case 181000:
                    form = new Forms.P_2197_1(pageNo, multNo);
                    break;
                case 181005:
                    form = new Forms.P_2197_2(pageNo, multNo);
                    break;
                case 182000:
                    form = new Forms.P_2P4_1(pageNo, multNo);
                    break;
                case 183000:
                    form = new Forms.P_R2P4_1(pageNo, multNo);
                    break;
                case 183005:
                    form = new Forms.P_R2P4_2(pageNo, multNo);
                    break;
                // 184000 through 184015 select P_2196_1 through P_2196_4. The suffix n satisfies
                // label = 184000 + 5 × (n − 1). For example, 184010 gives n = 3 and P_2196_3, and
                // 184020 would give n = 5, but no such case exists, so it returns null.
                case 184000:
                    form = new Forms.P_2196_1(pageNo, multNo);
                    break;
                case 184005:
                    form = new Forms.P_2196_2(pageNo, multNo);
                    break;
                case 184010:
                    form = new Forms.P_2196_3(pageNo, multNo);
                    break;
                case 184015:
                    form = new Forms.P_2196_4(pageNo, multNo);
                    break;
                case 185000:
                    form = new Forms.P_BRE_1(pageNo, multNo);
                    break;
                case 185005:
                    form = new Forms.P_BRE_2(pageNo, multNo);
                    break;
                case 186000:
                    form = new Forms.P_N7_1(pageNo, multNo);
                    break;
                case 187000:
                    form = new Forms.P_NE_1(pageNo, multNo);
                    break;
                case 187005:
                    form = new Forms.P_NE_2(pageNo, multNo);
                    break;
                case 188000:
                    form = new Forms.P_NEA_1(pageNo, multNo);
                    break;
                case 188005:
                    form = new Forms.P_NEA_2(pageNo, multNo);
                    break;
                // 189000 (P_N8_1) and 190000 (P_3_1) are consecutive thousands that select
                // unrelated class names. Neighbouring labels are therefore no guide to which class
                // a value produces; only the exact case line is.
                case 189000:
                    form = new Forms.P_N8_1(pageNo, multNo);
                    break;
                case 190000:
                    form = new Forms.P_3_1(pageNo, multNo);
                    break;
                case 191000:
                    form = new Forms.P_R3_1(pageNo, multNo);
                    break;
                case 191005:
                    form = new Forms.P_R3_2(pageNo, multNo);
                    break;
                case 192000:
                    form = new Forms.P_R22_1(pageNo, multNo);
                    break;
                case 193000:
                    form = new Forms.P_BERAKNINGSHJALP_1(pageNo, multNo);
                    break;
                case 194000:
                    form = new Forms.P_R3P4_1(pageNo, multNo);
                    break;
                case 194005:
                    form = new Forms.P_R3P4_2(pageNo, multNo);
                    break;
                case 195000:
                    form = new Forms.P_K6_1(pageNo, multNo);
                    break;
                case 195005:
                    form = new Forms.P_K6_2(pageNo, multNo);
                    break;
                // P_N3A uses four labels, 196000, 196005, 196010 and 196015, for suffixes 1 to 4
                // by the same +5 rule. For example, 196005 gives P_N3A_2.
                case 196000:
                    form = new Forms.P_N3A_1(pageNo, multNo);
                    break;
                case 196005:
                    form = new Forms.P_N3A_2(pageNo, multNo);
                    break;
                case 196010:
                    form = new Forms.P_N3A_3(pageNo, multNo);
                    break;
                case 196015:
                    form = new Forms.P_N3A_4(pageNo, multNo);
                    break;
                case 197000:
                    form = new Forms.P_N3B_1(pageNo, multNo);
                    break;
                case 198000:
                    form = new Forms.P_2191_1(pageNo, multNo);
                    break;
                case 199000:
                    form = new Forms.P_2192_1(pageNo, multNo);
                    break;
                // 200000 and 201000 pick P_EGEN_1 and P_EGEN2_1. The digit in EGEN2 belongs to the
                // class name, not the step rule: the second class sits at +1000, not +5, so 200005
                // returns null.
                case 200000:
                    form = new Forms.P_EGEN_1(pageNo, multNo);
                    break;
                case 201000:
                    form = new Forms.P_EGEN2_1(pageNo, multNo);
                    break;
                case 202000:
                    form = new Forms.P_3S_1(pageNo, multNo);
                    break;
                case 203000:
                    form = new Forms.P_3K_1(pageNo, multNo);
                    break;
                case 204000:
                    form = new Forms.P_3SU_1(pageNo, multNo);
                    break;
                case 204005:
                    form = new Forms.P_3SU_2(pageNo, multNo);
                    break;
                // P_K10 spans 205000 to 205015, four classes by the +5 step. The separate P_K10A
                // at 207000/207005 and P_K10M at 211000 to 211015 are reached only through their
                // own labels; 205020 does not continue into them.
                case 205000:
                    form = new Forms.P_K10_1(pageNo, multNo);
                    break;
                case 205005:
                    form = new Forms.P_K10_2(pageNo, multNo);
                    break;
                case 205010:
                    form = new Forms.P_K10_3(pageNo, multNo);
                    break;
                case 205015:
                    form = new Forms.P_K10_4(pageNo, multNo);
                    break;
                case 206000:
                    form = new Forms.P_K12_1(pageNo, multNo);
                    break;
                case 206005:
                    form = new Forms.P_K12_2(pageNo, multNo);
                    break;
                case 207000:
                    form = new Forms.P_K10A_1(pageNo, multNo);
                    break;
                case 207005:
                    form = new Forms.P_K10A_2(pageNo, multNo);
                    break;
                case 208000:
                    form = new Forms.P_2110B_1(pageNo, multNo);
                    break;
                case 208005:
                    form = new Forms.P_2110B_2(pageNo, multNo);
                    break;
                case 209000:
                    form = new Forms.P_4S_1(pageNo, multNo);
                    break;
                case 210000:
                    form = new Forms.P_K15B_1(pageNo, multNo);
                    break;
                // 211000 + 5 × 3 = 211015 selects P_K10M_4, the last of that group. 211020 has no
                // case, and the next listed label is 212000.
                case 211000:
                    form = new Forms.P_K10M_1(pageNo, multNo);
                    break;
                case 211005:
                    form = new Forms.P_K10M_2(pageNo, multNo);
                    break;
                case 211010:
                    form = new Forms.P_K10M_3(pageNo, multNo);
                    break;
                case 211015:
                    form = new Forms.P_K10M_4(pageNo, multNo);
                    break;
                case 212000:
                    form = new Forms.P_3SP4_1(pageNo, multNo);
                    break;
                case 213000:
                    form = new Forms.P_3KP4_1(pageNo, multNo);
                    break;
                case 214000:
                    form = new Forms.P_3P4_1(pageNo, multNo);
                    break;
                case 215000:
                    form = new Forms.P_3SUP4_1(pageNo, multNo);
                    break;
                case 215005:
                    form = new Forms.P_3SUP4_2(pageNo, multNo);
                    break;
                case 216000:
                    form = new Forms.P_2SP4_1(pageNo, multNo);
                    break;
                case 217000:
                    form = new Forms.P_4P4_1(pageNo, multNo);
                    break;
                case 218000:
                    form = new Forms.P_4SP4_1(pageNo, multNo);
                    break;
                case 219000:
                    form = new Forms.P_R4P4_1(pageNo, multNo);
                    break;
                case 219005:
                    form = new Forms.P_R4P4_2(pageNo, multNo);
                    break;
                case 220000:
                    form = new Forms.P_T2_1(pageNo, multNo);
                    break;
                case 220005:
                    form = new Forms.P_T2_2(pageNo, multNo);
                    break;
                case 221000:
                    form = new Forms.P_4DUP4_1(pageNo, multNo);
                    break;
                case 222000:
                    form = new Forms.P_N7P4_1(pageNo, multNo);
                    break;
                case 223000:
                    form = new Forms.P_N8P4_1(pageNo, multNo);
                    break;
                // 224000 is not listed, so it returns null, although 223000 and 225000 are. 225000
                // and 225005 give P_K4_1 and P_K4_2. The dialog variant is a separate label pair,
                // 226000 and 226005.
                case 225000:
                    form = new Forms.P_K4_1(pageNo, multNo);
                    break;
                case 225005:
                    form = new Forms.P_K4_2(pageNo, multNo);
                    break;
                case 226000:
                    form = new Forms.P_K4DIALOG_1(pageNo, multNo);
                    break;
                case 226005:
                    form = new Forms.P_K4DIALOG_2(pageNo, multNo);
                    break;
                case 227000:
                    form = new Forms.P_K13_1(pageNo, multNo);
                    break;
                case 227005:
                    form = new Forms.P_K13_2(pageNo, multNo);
                    break;
                case 228000:
                    form = new Forms.P_2198_1(pageNo, multNo);
                    break;
                case 228005:
                    form = new Forms.P_2198_2(pageNo, multNo);
                    break;
                case 235000:
                    form = new Forms.P_T1_1(pageNo, multNo);
                    break;
                case 240000:
                    form = new Forms.P_K2_1(pageNo, multNo);
                    break;
                case 240005:
                    form = new Forms.P_K2_2(pageNo, multNo);
                    break;
                case 241000:
                    form = new Forms.P_N3BP4_1(pageNo, multNo);
                    break;
                case 242000:
                    form = new Forms.P_N4P4_1(pageNo, multNo);
                    break;
                case 245000:
                    form = new Forms.P_K8_1(pageNo, multNo);
                    break;
                case 250000:
                    form = new Forms.P_N4_1(pageNo, multNo);
                    break;
                // P_FR has four labels from 265000 to 265015. For example, 265010 works out as
                // 265000 + 5 × 2, which gives suffix 3 and P_FR_3.
                case 265000:
                    form = new Forms.P_FR_1(pageNo, multNo);
                    break;
                case 265005:
                    form = new Forms.P_FR_2(pageNo, multNo);
                    break;
                case 265010:
                    form = new Forms.P_FR_3(pageNo, multNo);
                    break;
                case 265015:
                    form = new Forms.P_FR_4(pageNo, multNo);
                    break;
                case 266000:
                    form = new Forms.P_RU_1(pageNo, multNo);
                    break;
                case 266005:
                    form = new Forms.P_RU_2(pageNo, multNo);
                    break;
                case 270000:
                    form = new Forms.P_BSA_1(pageNo, multNo);
                    break;
                case 272000:
                    form = new Forms.P_BAT_1(pageNo, multNo);
                    break;
                // 292000 is followed by 330000, and no label lies between them. Every value in
                // that gap, such as 300000, yields null.
                case 292000:
                    form = new Forms.P_KOMP_1(pageNo, multNo);
                    break;
                case 330000:
                    form = new Forms.P_1233_1(pageNo, multNo);
                    break;
                case 335000:
                    form = new Forms.P_4318_1(pageNo, multNo);
                    break;
                case 337000:
                    form = new Forms.P_4350_1(pageNo, multNo);
                    break;
                case 337005:
                    form = new Forms.P_4350_2(pageNo, multNo);
                    break;
                case 338000:
                    form = new Forms.P_4311_1(pageNo, multNo);
                    break;
                case 339000:
                    form = new Forms.P_6891_1(pageNo, multNo);
                    break;
                // 350000, 350005, 350010 and 350015 give P_2010_1 to P_2010_4. The same four-step
                // pattern appears at 360000 to 360015 for P_2011, so 360015 gives P_2011_4.
                case 350000:
                    form = new Forms.P_2010_1(pageNo, multNo);
                    break;
                case 350005:
                    form = new Forms.P_2010_2(pageNo, multNo);
                    break;
                case 350010:
                    form = new Forms.P_2010_3(pageNo, multNo);
                    break;
                case 350015:
                    form = new Forms.P_2010_4(pageNo, multNo);
                    break;
                case 354000:
                    form = new Forms.P_2150_1(pageNo, multNo);
                    break;
                case 360000:
                    form = new Forms.P_2011_1(pageNo, multNo);
                    break;
                case 360005:
                    form = new Forms.P_2011_2(pageNo, multNo);
                    break;
                case 360010:
                    form = new Forms.P_2011_3(pageNo, multNo);
                    break;
                case 360015:
                    form = new Forms.P_2011_4(pageNo, multNo);
                    break;
                case 370000:
                    form = new Forms.P_SHCU_1(pageNo, multNo);
                    break;
                case 375000:
                    form = new Forms.P_SHNE_1(pageNo, multNo);
                    break;
                case 380000:
                    form = new Forms.P_4813_1(pageNo, multNo);
                    break;
                // 400000 is the first label of the 400000 range. 409000 and 410000 follow with no
                // labels at 401000 to 408000, so those values return null.
                case 400000:
                    form = new Forms.P_4305_1(pageNo, multNo);
                    break;
                case 409000:
                    form = new Forms.P_4313_1(pageNo, multNo);
                    break;
                case 410000:
                    form = new Forms.P_4314_1(pageNo, multNo);
                    break;
                // 410005, 411005 and 412005 are the second classes for the groups that start at
                // 410000, 411000 and 412000. For example, 412005 gives P_4620_2.
                case 410005:
                    form = new Forms.P_4314_2(pageNo, multNo);
                    break;
                case 411000:
                    form = new Forms.P_4302_1(pageNo, multNo);
                    break;
                case 411005:
                    form = new Forms.P_4302_2(pageNo, multNo);
                    break;
                case 412000:
                    form = new Forms.P_4620_1(pageNo, multNo);
                    break;
                case 412005:
                    form = new Forms.P_4620_2(pageNo, multNo);
                    break;
                case 414000:
                    form = new Forms.P_4315_1(pageNo, multNo);
                    break;
                case 415000:
                    form = new Forms.P_4301_1(pageNo, multNo);
                    break;
                case 416000:
                    form = new Forms.P_4893_1(pageNo, multNo);
                    break;
                case 417000:
                    form = new Forms.P_4303_1(pageNo, multNo);
                    break;
                // The labels 420000 to 426000 skip 425000, so that value returns null while its
                // neighbours 424000 (P_KU10_1) and 426000 (P_KU25_1) both produce forms.
                case 420000:
                    form = new Forms.P_KU20_1(pageNo, multNo);
                    break;
                case 421000:
                    form = new Forms.P_2320_1(pageNo, multNo);
                    break;
                case 422000:
                    form = new Forms.P_KUSAM_1(pageNo, multNo);
                    break;
                case 423000:
                    form = new Forms.P_KU31_1(pageNo, multNo);
                    break;
                case 424000:
                    form = new Forms.P_KU10_1(pageNo, multNo);
                    break;
                case 426000:
                    form = new Forms.P_KU25_1(pageNo, multNo);
                    break;
                case 430000:
                    form = new Forms.P_4805_1(pageNo, multNo);
                    break;
                case 440000:
                    form = new Forms.P_4805NY_1(pageNo, multNo);
                    break;
                // The 500000 range starts here with 500000 for P_1200_1. Two related names,
                // P_1200F_1 and P_1200IF_1, sit at 526000 and 527000 rather than next to 500000,
                // so labels cannot be inferred from class names.
                case 500000:
                    form = new Forms.P_1200_1(pageNo, multNo);
                    break;
                case 505000:
                    form = new Forms.P_1212_1(pageNo, multNo);
                    break;
                case 510000:
                    form = new Forms.P_1110J_1(pageNo, multNo);
                    break;
                case 515000:
                    form = new Forms.P_1110R_1(pageNo, multNo);
                    break;
                case 525000:
                    form = new Forms.P_1150_1(pageNo, multNo);
                    break;
                case 525005:
                    form = new Forms.P_1150_2(pageNo, multNo);
                    break;
                case 526000:
                    form = new Forms.P_1200F_1(pageNo, multNo);
                    break;
                case 527000:
                    form = new Forms.P_1200IF_1(pageNo, multNo);
                    break;
                case 530000:
                    form = new Forms.P_BJB_1(pageNo, multNo);
                    break;
                // 530000 and 530005 give P_BJB_1 and P_BJB_2. 535000 is the next label; 530010 has
                // no case.
                case 530005:
                    form = new Forms.P_BJB_2(pageNo, multNo);
                    break;
                case 535000:
                    form = new Forms.P_KL_1(pageNo, multNo);
                    break;
                case 540000:
                    form = new Forms.P_SB1_1(pageNo, multNo);
                    break;
                case 542000:
                    form = new Forms.P_SB2_1(pageNo, multNo);
                    break;
                case 545000:
                    form = new Forms.P_BAA_1(pageNo, multNo);
                    break;
                // 545000/545005, 547000/547005 and 548000/548005 each form a two-class pair by the
                // +5 rule. 546000 has only P_BAR_1, so 546005 returns null.
                case 545005:
                    form = new Forms.P_BAA_2(pageNo, multNo);
                    break;
                case 546000:
                    form = new Forms.P_BAR_1(pageNo, multNo);
                    break;
                case 547000:
                    form = new Forms.P_BAAB_1(pageNo, multNo);
                    break;
                case 547005:
                    form = new Forms.P_BAAB_2(pageNo, multNo);
                    break;
                case 548000:
                    form = new Forms.P_BAAHB_1(pageNo, multNo);
                    break;
                case 548005:
                    form = new Forms.P_BAAHB_2(pageNo, multNo);
                    break;
                case 555000:
                    form = new Forms.P_BSK_1(pageNo, multNo);
                    break;
                case 560000:
                    form = new Forms.P_BUFS_1(pageNo, multNo);
                    break;
                case 565000:
                    form = new Forms.P_BUFH_1(pageNo, multNo);
                    break;
                case 570000:
                    form = new Forms.P_BUFL_1(pageNo, multNo);
                    break;
                case 575000:
                    form = new Forms.P_BUFI_1(pageNo, multNo);
                    break;
                case 585000:
                    form = new Forms.P_BN6_1(pageNo, multNo);
                    break;
                case 585005:
                    form = new Forms.P_BN6_2(pageNo, multNo);
                    break;
                // P_BR runs from 586000 to 586090 in steps of 5, selecting P_BR_1 to P_BR_19.
                // Suffix n follows label = 586000 + 5 × (n − 1). For example, 586045 gives (586045
                // − 586000) / 5 + 1 = 10, which is P_BR_10.
                case 586000:
                    form = new Forms.P_BR_1(pageNo, multNo);
                    break;
                case 586005:
                    form = new Forms.P_BR_2(pageNo, multNo);
                    break;
                case 586010:
                    form = new Forms.P_BR_3(pageNo, multNo);
                    break;
                case 586015:
                    form = new Forms.P_BR_4(pageNo, multNo);
                    break;
                case 586020:
                    form = new Forms.P_BR_5(pageNo, multNo);
                    break;
                case 586025:
                    form = new Forms.P_BR_6(pageNo, multNo);
                    break;
                case 586030:
                    form = new Forms.P_BR_7(pageNo, multNo);
                    break;
                case 586035:
                    form = new Forms.P_BR_8(pageNo, multNo);
                    break;
                case 586040:
                    form = new Forms.P_BR_9(pageNo, multNo);
                    break;
                case 586045:
                    form = new Forms.P_BR_10(pageNo, multNo);
                    break;
                case 586050:
                    form = new Forms.P_BR_11(pageNo, multNo);
                    break;
                case 586055:
                    form = new Forms.P_BR_12(pageNo, multNo);
                    break;
                case 586060:
                    form = new Forms.P_BR_13(pageNo, multNo);
                    break;
                case 586065:
                    form = new Forms.P_BR_14(pageNo, multNo);
                    break;
                case 586070:
                    form = new Forms.P_BR_15(pageNo, multNo);
                    break;
                case 586075:
                    form = new Forms.P_BR_16(pageNo, multNo);
                    break;
                case 586080:
                    form = new Forms.P_BR_17(pageNo, multNo);
                    break;
                case 586085:
                    form = new Forms.P_BR_18(pageNo, multNo);
                    break;
                // 586090 is the last P_BR label and gives n = 19. 586095 and everything up to
                // 589000 have no case. The next form returned is P_BRN_1 at 589000, a different
                // class name.
                case 586090:
                    form = new Forms.P_BR_19(pageNo, multNo);
                    break;
                case 589000:
                    form = new Forms.P_BRN_1(pageNo, multNo);
                    break;
                case 590000:
                    form = new Forms.P_FN6_1(pageNo, multNo);
                    break;
                // P_BLS has three labels, 595000 to 595010. 595010 gives suffix 3, and 595015
                // returns null.
                case 595000:
                    form = new Forms.P_BLS_1(pageNo, multNo);
                    break;
                case 595005:
                    form = new Forms.P_BLS_2(pageNo, multNo);
                    break;
                case 595010:
                    form = new Forms.P_BLS_3(pageNo, multNo);
                    break;
                case 604000:
                    form = new Forms.P_BPBF_1(pageNo, multNo);
                    break;
                case 613000:
                    form = new Forms.P_BFU_1(pageNo, multNo);
                    break;
                case 616000:
                    form = new Forms.P_BPJ_1(pageNo, multNo);
                    break;
                case 616005:
                    form = new Forms.P_BPJ_2(pageNo, multNo);
                    break;
                case 618000:
                    form = new Forms.P_BPR_1(pageNo, multNo);
                    break;
                case 620000:
                    form = new Forms.P_BK10_1(pageNo, multNo);
                    break;
                case 620005:
                    form = new Forms.P_BK10_2(pageNo, multNo);
                    break;
                // P_BJA mirrors the P_BR layout, with 630000 to 630090 selecting P_BJA_1 to
                // P_BJA_19. For example, 630045 gives (630045 − 630000) / 5 + 1 = 10, which is
                // P_BJA_10.
                case 630000:
                    form = new Forms.P_BJA_1(pageNo, multNo);
                    break;
                case 630005:
                    form = new Forms.P_BJA_2(pageNo, multNo);
                    break;
                case 630010:
                    form = new Forms.P_BJA_3(pageNo, multNo);
                    break;
                case 630015:
                    form = new Forms.P_BJA_4(pageNo, multNo);
                    break;
                case 630020:
                    form = new Forms.P_BJA_5(pageNo, multNo);
                    break;
                case 630025:
                    form = new Forms.P_BJA_6(pageNo, multNo);
                    break;
                case 630030:
                    form = new Forms.P_BJA_7(pageNo, multNo);
                    break;
                case 630035:
                    form = new Forms.P_BJA_8(pageNo, multNo);
                    break;
                case 630040:
                    form = new Forms.P_BJA_9(pageNo, multNo);
                    break;
                case 630045:
                    form = new Forms.P_BJA_10(pageNo, multNo);
                    break;
                case 630050:
                    form = new Forms.P_BJA_11(pageNo, multNo);
                    break;
                case 630055:
                    form = new Forms.P_BJA_12(pageNo, multNo);
                    break;
                case 630060:
                    form = new Forms.P_BJA_13(pageNo, multNo);
                    break;
                case 630065:
                    form = new Forms.P_BJA_14(pageNo, multNo);
                    break;
                case 630070:
                    form = new Forms.P_BJA_15(pageNo, multNo);
                    break;
                case 630075:
                    form = new Forms.P_BJA_16(pageNo, multNo);
                    break;
                case 630080:
                    form = new Forms.P_BJA_17(pageNo, multNo);
                    break;
                case 630085:
                    form = new Forms.P_BJA_18(pageNo, multNo);
                    break;
                // 630090 is the last P_BJA label. The switch then jumps to 647000, so values from
                // 630095 up to 646999 return null.
                case 630090:
                    form = new Forms.P_BJA_19(pageNo, multNo);
                    break;
                case 647000:
                    form = new Forms.P_BNE_1(pageNo, multNo);
                    break;
                case 650000:
                    form = new Forms.P_BPN_1(pageNo, multNo);
                    break;
                case 660000:
                    form = new Forms.P_BBLS_1(pageNo, multNo);
                    break;
                case 660005:
                    form = new Forms.P_BBLS_2(pageNo, multNo);
                    break;
                case 661000:
                    form = new Forms.P_BN_1(pageNo, multNo);
                    break;
                // 700000, 710000 and 730000 each select one class with no +5 partner. 720000 and
                // 740000 have no case.
                case 700000:
                    form = new Forms.P_BBF_1(pageNo, multNo);
                    break;
                case 710000:
                    form = new Forms.P_BDF_1(pageNo, multNo);
                    break;
                case 730000:
                    form = new Forms.P_BPF_1(pageNo, multNo);
                    break;
                case 750000:
                    form = new Forms.P_AKTUELLPORTFOLJ_1(pageNo, multNo);
                    break;
                case 770000:
                    form = new Forms.P_LONEKRAV_1(pageNo, multNo);
                    break;
                case 771000:
                    form = new Forms.P_FORETAGSLISTA_1(pageNo, multNo);
                    break;
                case 772000:
                    form = new Forms.P_UTD_1(pageNo, multNo);
                    break;
                case 773000:
                    form = new Forms.P_FAABFORANDRING_1(pageNo, multNo);
                    break;
                // P_LON uses the widest run of the +5 step, 774000 to 774100, for P_LON_1 to
                // P_LON_21. For example, 774100 gives (774100 − 774000) / 5 + 1 = 21.
                case 774000:
                    form = new Forms.P_LON_1(pageNo, multNo);
                    break;
                case 774005:
                    form = new Forms.P_LON_2(pageNo, multNo);
                    break;
                case 774010:
                    form = new Forms.P_LON_3(pageNo, multNo);
                    break;
                case 774015:
                    form = new Forms.P_LON_4(pageNo, multNo);
                    break;
                case 774020:
                    form = new Forms.P_LON_5(pageNo, multNo);
                    break;
                case 774025:
                    form = new Forms.P_LON_6(pageNo, multNo);
                    break;
                case 774030:
                    form = new Forms.P_LON_7(pageNo, multNo);
                    break;
                case 774035:
                    form = new Forms.P_LON_8(pageNo, multNo);
                    break;
                case 774040:
                    form = new Forms.P_LON_9(pageNo, multNo);
                    break;
                case 774045:
                    form = new Forms.P_LON_10(pageNo, multNo);
                    break;
                case 774050:
                    form = new Forms.P_LON_11(pageNo, multNo);
                    break;
                case 774055:
                    form = new Forms.P_LON_12(pageNo, multNo);
                    break;
                case 774060:
                    form = new Forms.P_LON_13(pageNo, multNo);
                    break;
                case 774065:
                    form = new Forms.P_LON_14(pageNo, multNo);
                    break;
                case 774070:
                    form = new Forms.P_LON_15(pageNo, multNo);
                    break;
                case 774075:
                    form = new Forms.P_LON_16(pageNo, multNo);
                    break;
                case 774080:
                    form = new Forms.P_LON_17(pageNo, multNo);
                    break;
                case 774085:
                    form = new Forms.P_LON_18(pageNo, multNo);
                    break;
                case 774090:
                    form = new Forms.P_LON_19(pageNo, multNo);
                    break;
                case 774095:
                    form = new Forms.P_LON_20(pageNo, multNo);
                    break;
                // This is the last P_LON label. 774105 has no case, and the next listed label is
                // 775000 for P_UTD2_1.
                case 774100:
                    form = new Forms.P_LON_21(pageNo, multNo);
                    break;
                case 775000:
                    form = new Forms.P_UTD2_1(pageNo, multNo);
                    break;
                case 778000:
                    form = new Forms.P_CHKWINFAAB_1(pageNo, multNo);
                    break;
                case 779000:
                    form = new Forms.P_INGAENDEVARDENFAAB_1(pageNo, multNo);
                    break;
                case 780000:
                    form = new Forms.P_UTDELUTRYMME_1(pageNo, multNo);
                    break;
                case 780005:
                    form = new Forms.P_UTDELUTRYMME_2(pageNo, multNo);
                    break;
                case 781000:
                    form = new Forms.P_KAPVINSTFAAB_1(pageNo, multNo);
                    break;
                case 781005:
                    form = new Forms.P_KAPVINSTFAAB_2(pageNo, multNo);
                    break;
                case 781010:
                    form = new Forms.P_KAPVINSTFAAB_3(pageNo, multNo);
                    break;
                // P_LONFAAB runs from 782000 to 782090, giving suffixes 1 to 19 by the same +5
                // step. For example, 782060 gives 60 / 5 + 1 = 13, which is P_LONFAAB_13.
                case 782000:
                    form = new Forms.P_LONFAAB_1(pageNo, multNo);
                    break;
                case 782005:
                    form = new Forms.P_LONFAAB_2(pageNo, multNo);
                    break;
                case 782010:
                    form = new Forms.P_LONFAAB_3(pageNo, multNo);
                    break;
                case 782015:
                    form = new Forms.P_LONFAAB_4(pageNo, multNo);
                    break;
                case 782020:
                    form = new Forms.P_LONFAAB_5(pageNo, multNo);
                    break;
                case 782025:
                    form = new Forms.P_LONFAAB_6(pageNo, multNo);
                    break;
                case 782030:
                    form = new Forms.P_LONFAAB_7(pageNo, multNo);
                    break;
                case 782035:
                    form = new Forms.P_LONFAAB_8(pageNo, multNo);
                    break;
                case 782040:
                    form = new Forms.P_LONFAAB_9(pageNo, multNo);
                    break;
                case 782045:
                    form = new Forms.P_LONFAAB_10(pageNo, multNo);
                    break;
                case 782050:
                    form = new Forms.P_LONFAAB_11(pageNo, multNo);
                    break;
                case 782055:
                    form = new Forms.P_LONFAAB_12(pageNo, multNo);
                    break;
                case 782060:
                    form = new Forms.P_LONFAAB_13(pageNo, multNo);
                    break;
                case 782065:
                    form = new Forms.P_LONFAAB_14(pageNo, multNo);
                    break;
                case 782070:
                    form = new Forms.P_LONFAAB_15(pageNo, multNo);
                    break;
                case 782075:
                    form = new Forms.P_LONFAAB_16(pageNo, multNo);
                    break;
                case 782080:
                    form = new Forms.P_LONFAAB_17(pageNo, multNo);
                    break;
                case 782085:
                    form = new Forms.P_LONFAAB_18(pageNo, multNo);
                    break;
                case 782090:
                    form = new Forms.P_LONFAAB_19(pageNo, multNo);
                    break;
                // P_NORMALUTDFAAB spans 783000 to 783045, which is ten classes. For example,
                // 783025 gives 25 / 5 + 1 = 6, which is P_NORMALUTDFAAB_6, and 783050 returns
                // null.
                case 783000:
                    form = new Forms.P_NORMALUTDFAAB_1(pageNo, multNo);
                    break;
                case 783005:
                    form = new Forms.P_NORMALUTDFAAB_2(pageNo, multNo);
                    break;
                case 783010:
                    form = new Forms.P_NORMALUTDFAAB_3(pageNo, multNo);
                    break;
                case 783015:
                    form = new Forms.P_NORMALUTDFAAB_4(pageNo, multNo);
                    break;
                case 783020:
                    form = new Forms.P_NORMALUTDFAAB_5(pageNo, multNo);
                    break;
                case 783025:
                    form = new Forms.P_NORMALUTDFAAB_6(pageNo, multNo);
                    break;
                case 783030:
                    form = new Forms.P_NORMALUTDFAAB_7(pageNo, multNo);
                    break;
                case 783035:
                    form = new Forms.P_NORMALUTDFAAB_8(pageNo, multNo);
                    break;
                case 783040:
                    form = new Forms.P_NORMALUTDFAAB_9(pageNo, multNo);
                    break;
                case 783045:
                    form = new Forms.P_NORMALUTDFAAB_10(pageNo, multNo);
                    break;
                case 784000:
                    form = new Forms.P_UTDELUTRYMME2_1(pageNo, multNo);
                    break;
                case 784005:
                    form = new Forms.P_UTDELUTRYMME2_2(pageNo, multNo);
                    break;
                case 785000:
                    form = new Forms.P_UTD2005_1(pageNo, multNo);
                    break;
                // 786000 and 787000 select P_KAPITALVINSTFAAB_1 and P_KAPITALVINSTFAABNY_1. These
                // are separate labels, not a +5 pair, so 786005 returns null.
                case 786000:
                    form = new Forms.P_KAPITALVINSTFAAB_1(pageNo, multNo);
                    break;
                case 787000:
                    form = new Forms.P_KAPITALVINSTFAABNY_1(pageNo, multNo);
                    break;
                case 800000:
                    form = new Forms.P_SRUKONTROLL_1(pageNo, multNo);
                    break;
                case 801000:
                    form = new Forms.P_ANTECKNINGAR_1(pageNo, multNo);
                    break;
                case 802000:
                    form = new Forms.P_CHKSIE_1(pageNo, multNo);
                    break;
                case 820000:
                    form = new Forms.P_BSU_1(pageNo, multNo);
                    break;
                case 830000:
                    form = new Forms.P_BPFAB_1(pageNo, multNo);
                    break;
                case 840000:
                    form = new Forms.P_DEBFYS_1(pageNo, multNo);
                    break;
                case 846000:
                    form = new Forms.P_DEBABHB_1(pageNo, multNo);
                    break;
                case 850000:
                    form = new Forms.P_KORJOURNALSPEC_1(pageNo, multNo);
                    break;
                case 855000:
                    form = new Forms.P_DRIVMEDELSFORMAN_1(pageNo, multNo);
                    break;
                case 860000:
                    form = new Forms.P_KORJOURNALSAM_1(pageNo, multNo);
                    break;
                case 865000:
                    form = new Forms.P_KORJOURNALSPECMIL_1(pageNo, multNo);
                    break;
                // P_SBCU, P_BSCU, P_SBNE, P_BSNE, P_SSCU and P_SSNE each take three labels, base,
                // base+5 and base+10, at bases 900000, 905000, 910000, 915000, 920000 and 925000.
                // For example, 915010 gives P_BSNE_3.
                case 900000:
                    form = new Forms.P_SBCU_1(pageNo, multNo);
                    break;
                case 900005:
                    form = new Forms.P_SBCU_2(pageNo, multNo);
                    break;
                case 900010:
                    form = new Forms.P_SBCU_3(pageNo, multNo);
                    break;
                case 905000:
                    form = new Forms.P_BSCU_1(pageNo, multNo);
                    break;
                case 905005:
                    form = new Forms.P_BSCU_2(pageNo, multNo);
                    break;
                case 905010:
                    form = new Forms.P_BSCU_3(pageNo, multNo);
                    break;
                case 910000:
                    form = new Forms.P_SBNE_1(pageNo, multNo);
                    break;
                case 910005:
                    form = new Forms.P_SBNE_2(pageNo, multNo);
                    break;
                case 910010:
                    form = new Forms.P_SBNE_3(pageNo, multNo);
                    break;
                case 915000:
                    form = new Forms.P_BSNE_1(pageNo, multNo);
                    break;
                case 915005:
                    form = new Forms.P_BSNE_2(pageNo, multNo);
                    break;
                case 915010:
                    form = new Forms.P_BSNE_3(pageNo, multNo);
                    break;
                case 920000:
                    form = new Forms.P_SSCU_1(pageNo, multNo);
                    break;
                case 920005:
                    form = new Forms.P_SSCU_2(pageNo, multNo);
                    break;
                case 920010:
                    form = new Forms.P_SSCU_3(pageNo, multNo);
                    break;
                case 925000:
                    form = new Forms.P_SSNE_1(pageNo, multNo);
                    break;
                case 925005:
                    form = new Forms.P_SSNE_2(pageNo, multNo);
                    break;
                case 925010:
                    form = new Forms.P_SSNE_3(pageNo, multNo);
                    break;
                // P_SBD runs from 931000 to 931035 (eight classes), and P_SBNYD at 933000 to
                // 933035 has the same span. For example, 931020 gives 20 / 5 + 1 = 5, which is
                // P_SBD_5.
                case 931000:
                    form = new Forms.P_SBD_1(pageNo, multNo);
                    break;
                case 931005:
                    form = new Forms.P_SBD_2(pageNo, multNo);
                    break;
                case 931010:
                    form = new Forms.P_SBD_3(pageNo, multNo);
                    break;
                case 931015:
                    form = new Forms.P_SBD_4(pageNo, multNo);
                    break;
                case 931020:
                    form = new Forms.P_SBD_5(pageNo, multNo);
                    break;
                case 931025:
                    form = new Forms.P_SBD_6(pageNo, multNo);
                    break;
                case 931030:
                    form = new Forms.P_SBD_7(pageNo, multNo);
                    break;
                case 931035:
                    form = new Forms.P_SBD_8(pageNo, multNo);
                    break;
                case 933000:
                    form = new Forms.P_SBNYD_1(pageNo, multNo);
                    break;
                case 933005:
                    form = new Forms.P_SBNYD_2(pageNo, multNo);
                    break;
                case 933010:
                    form = new Forms.P_SBNYD_3(pageNo, multNo);
                    break;
                case 933015:
                    form = new Forms.P_SBNYD_4(pageNo, multNo);
                    break;
                case 933020:
                    form = new Forms.P_SBNYD_5(pageNo, multNo);
                    break;
                case 933025:
                    form = new Forms.P_SBNYD_6(pageNo, multNo);
                    break;
                case 933030:
                    form = new Forms.P_SBNYD_7(pageNo, multNo);
                    break;
                case 933035:
                    form = new Forms.P_SBNYD_8(pageNo, multNo);
                    break;
                // P_BSD, P_BSNYD, P_SSD and P_SSNYD each use five labels, base to base+20, at
                // 935000, 937000, 939000 and 941000. For example, 937015 gives P_BSNYD_4.
                case 935000:
                    form = new Forms.P_BSD_1(pageNo, multNo);
                    break;
                case 935005:
                    form = new Forms.P_BSD_2(pageNo, multNo);
                    break;
                case 935010:
                    form = new Forms.P_BSD_3(pageNo, multNo);
                    break;
                case 935015:
                    form = new Forms.P_BSD_4(pageNo, multNo);
                    break;
                case 935020:
                    form = new Forms.P_BSD_5(pageNo, multNo);
                    break;
                case 937000:
                    form = new Forms.P_BSNYD_1(pageNo, multNo);
                    break;
                case 937005:
                    form = new Forms.P_BSNYD_2(pageNo, multNo);
                    break;
                case 937010:
                    form = new Forms.P_BSNYD_3(pageNo, multNo);
                    break;
                case 937015:
                    form = new Forms.P_BSNYD_4(pageNo, multNo);
                    break;
                case 937020:
                    form = new Forms.P_BSNYD_5(pageNo, multNo);
                    break;
                case 939000:
                    form = new Forms.P_SSD_1(pageNo, multNo);
                    break;
                case 939005:
                    form = new Forms.P_SSD_2(pageNo, multNo);
                    break;
                case 939010:
                    form = new Forms.P_SSD_3(pageNo, multNo);
                    break;
                case 939015:
                    form = new Forms.P_SSD_4(pageNo, multNo);
                    break;
                case 939020:
                    form = new Forms.P_SSD_5(pageNo, multNo);
                    break;
                case 941000:
                    form = new Forms.P_SSNYD_1(pageNo, multNo);
                    break;
                case 941005:
                    form = new Forms.P_SSNYD_2(pageNo, multNo);
                    break;
                case 941010:
                    form = new Forms.P_SSNYD_3(pageNo, multNo);
                    break;
                case 941015:
                    form = new Forms.P_SSNYD_4(pageNo, multNo);
                    break;
                case 941020:
                    form = new Forms.P_SSNYD_5(pageNo, multNo);
                    break;
                // After 941020 the labels jump to 956000, so values from 941025 up to 955999
                // produce null.
                case 956000:
                    form = new Forms.P_ACK_1(pageNo, multNo);
                    break;
                case 957000:
                    form = new Forms.P_ACKNY_1(pageNo, multNo);
                    break;
                case 970000:
                    form = new Forms.P_BSKA_1(pageNo, multNo);
                    break;
                case 970005:
                    form = new Forms.P_BSKA_2(pageNo, multNo);
                    break;
                case 987000:
                    form = new Forms.P_SBKAPITAL_1(pageNo, multNo);
                    break;
                case 988000:
                    form = new Forms.P_BRFAVG_1(pageNo, multNo);
                    break;
                // 989000 is the highest label. Any pageNo above it returns null, as do zero and
                // every negative value, since no label is at or below zero.
                case 989000:
                    form = new Forms.P_SLUTLIGSKATT_1(pageNo, multNo);
                    break;
            }
            // Only a matched case reaches the property assignments. For an unknown page value the
            // method skips them and returns the null left from the initialiser, without calling
            // PageNoToFormNo.
            if (form != null)
            {
                // FormNo is computed from the pageNo argument, not read back from form.PageNo. The
                // value therefore does not depend on PageNo being assigned first, and the three
                // assignments can stand in this order.
                form.FormNo = CoreMainForm.MainForm.PageNoToFormNo(pageNo);
                // The multNo argument is stored unchanged. This method does not check it, so zero
                // or negative values reach the form as given, just as they were passed to the
                // constructor.
                form.MultNo = multNo;
                // The property is set after the constructor has run. Whatever the constructor did
                // with its pageNo argument, the object this method returns has PageNo assigned
                // from the same argument.
                form.PageNo = pageNo;
            }

            // The returned form is a new object on every successful call, so two calls with the
            // same arguments give two separate instances. Callers must test for null before use.
            return form;
        }
    }
}
