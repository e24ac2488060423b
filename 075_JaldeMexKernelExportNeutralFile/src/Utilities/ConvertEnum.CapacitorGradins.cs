using JaldeMex.Kernel.ExportNeutralFile.Data;

namespace JaldeMex.Kernel.ExportNeutralFile.Utilities
{
    internal partial class ConvertEnum
    {
        #region Methods

        // Internal Methods

        internal static CapacitorGradins ConvertCapacitorGradins(string capacitorGradins)
        {
            // Starts at FIXE so that any label the switch does not list, including null and the
            // empty string, comes back as a fixed bank. A switch on a null string raises no
            // exception in C#; it simply falls to default, so callers need not check for null
            // first.
            CapacitorGradins ret = CapacitorGradins.FIXE;
            // The match is exact, ordinal and case-sensitive. There is no trimming and no number
            // parsing. "fixe", " (10+20)" and "(10+20) " all miss every case and fall back to
            // FIXE. "2x12.50" is also not "2x12.5". Labels from the design data must match these
            // strings character for character.
            switch (capacitorGradins)
            {
                // Each member name is the label's numbers and "x" with the brackets, plus signs
                // and decimal points taken out. "(15+30)+(60)" becomes Item153060. When two labels
                // would collapse to the same name, the later one carries a trailing 1.
                // Similar-looking labels can therefore map to different members, so check the
                // exact member in each case before editing.
                case "(10+20)":
                    ret = CapacitorGradins.Item1020;
                    break;
                case "(10+20)+(40+80)":
                    ret = CapacitorGradins.Item10204080;
                    break;
                // Decimal points are dropped from the member name, so "(12.5+12.5)" maps to
                // Item125125. The name alone does not tell 12.5 from 125; the label string is what
                // decides.
                case "(12.5+12.5)":
                    ret = CapacitorGradins.Item125125;
                    break;
                case "(12.5+12.5)+(25)":
                    ret = CapacitorGradins.Item12512525;
                    break;
                case "(15+15)":
                    ret = CapacitorGradins.Item1515;
                    break;
                case "(15+15)+(30+60)":
                    ret = CapacitorGradins.Item15153060;
                    break;
                case "(15+30)":
                    ret = CapacitorGradins.Item1530;
                    break;
                case "(15+30)+(30+60)+(60)":
                    ret = CapacitorGradins.Item1530306060;
                    break;
                case "(15+30)+(45)+(60+60)":
                    ret = CapacitorGradins.Item1530456060;
                    break;
                case "(15+30)+(45+45)":
                    ret = CapacitorGradins.Item15304545;
                    break;
                case "(15+30)+(60)":
                    ret = CapacitorGradins.Item153060;
                    break;
                case "(15+30)+(60)+(120)":
                    ret = CapacitorGradins.Item153060120;
                    break;
                case "(15+30)+(60+60)":
                    ret = CapacitorGradins.Item15306060;
                    break;
                case "(15+45)":
                    ret = CapacitorGradins.Item1545;
                    break;
                case "(20+20)":
                    ret = CapacitorGradins.Item2020;
                    break;
                case "(20+20)+(40+80)":
                    ret = CapacitorGradins.Item20204080;
                    break;
                case "(20+40)":
                    ret = CapacitorGradins.Item2040;
                    break;
                case "(20+40)+(40+80)":
                    ret = CapacitorGradins.Item20404080;
                    break;
                case "(20+40)+(80)":
                    ret = CapacitorGradins.Item204080;
                    break;
                // "(25)+(50)" and "(25+50)" (the next case) differ only in their brackets, but
                // they are different arrangements. They map to Item2550 and Item25501. Do not
                // merge them, and do not normalise brackets before the switch.
                case "(25)+(50)":
                    ret = CapacitorGradins.Item2550;
                    break;
                case "(25)+2x(50)":
                    ret = CapacitorGradins.Item252x50;
                    break;
                // This member carries the trailing 1 because the stripped name Item2550 is already
                // taken by "(25)+(50)" above.
                case "(25+50)":
                    ret = CapacitorGradins.Item25501;
                    break;
                case "(30+30)":
                    ret = CapacitorGradins.Item3030;
                    break;
                case "(30+30)+(60)+(120)":
                    ret = CapacitorGradins.Item303060120;
                    break;
                case "(30+30)+(60)+(90)":
                    ret = CapacitorGradins.Item30306090;
                    break;
                // Repeated steps are written as a count, then "x", then the step.
                // "(30+30)+(60)+3x(90)" keeps "3x" in the member name: Item3030603x90.
                case "(30+30)+(60)+3x(90)":
                    ret = CapacitorGradins.Item3030603x90;
                    break;
                case "(30+60)":
                    ret = CapacitorGradins.Item3060;
                    break;
                case "(30+60)+(60)":
                    ret = CapacitorGradins.Item306060;
                    break;
                case "(30+60)+(60)+3x(120)":
                    ret = CapacitorGradins.Item3060603x120;
                    break;
                case "(30+60)+(90)":
                    ret = CapacitorGradins.Item306090;
                    break;
                case "(30+60)+(90)+2x(120)":
                    ret = CapacitorGradins.Item3060902x120;
                    break;
                case "(30+60)+2x(120)":
                    ret = CapacitorGradins.Item30602x120;
                    break;
                case "(30+60)+2x(90)":
                    ret = CapacitorGradins.Item30602x90;
                    break;
                case "(30+60)+3x(90)":
                    ret = CapacitorGradins.Item30603x90;
                    break;
                case "(30+60)+4x(120)":
                    ret = CapacitorGradins.Item30604x120;
                    break;
                case "(30+60)+4x(90)":
                    ret = CapacitorGradins.Item30604x90;
                    break;
                case "(40+40)":
                    ret = CapacitorGradins.Item4040;
                    break;
                case "(40+40)+(80)+2x(120)":
                    ret = CapacitorGradins.Item4040802x120;
                    break;
                case "(40+40)+(80)+3x(120)":
                    ret = CapacitorGradins.Item4040803x120;
                    break;
                case "(40+80)+(120)":
                    ret = CapacitorGradins.Item4080120;
                    break;
                case "(40+80)+(80)":
                    ret = CapacitorGradins.Item408080;
                    break;
                case "(40+80)+2x(80)":
                    ret = CapacitorGradins.Item40802x80;
                    break;
                case "(45)+3x(90)":
                    ret = CapacitorGradins.Item453x90;
                    break;
                case "(45)+4x(90)":
                    ret = CapacitorGradins.Item454x90;
                    break;
                case "(45)+5x(90)":
                    ret = CapacitorGradins.Item455x90;
                    break;
                case "(45)+6x(90)":
                    ret = CapacitorGradins.Item456x90;
                    break;
                case "(45)+7x(90)":
                    ret = CapacitorGradins.Item457x90;
                    break;
                case "(45)+8x(90)":
                    ret = CapacitorGradins.Item458x90;
                    break;
                case "(45)+9x(90)":
                    ret = CapacitorGradins.Item459x90;
                    break;
                case "(45+45)":
                    ret = CapacitorGradins.Item4545;
                    break;
                case "(45+45)+3x(90)":
                    ret = CapacitorGradins.Item45453x90;
                    break;
                case "(50+50)":
                    ret = CapacitorGradins.Item5050;
                    break;
                case "(6.25+12.5)":
                    ret = CapacitorGradins.Item625125;
                    break;
                case "(6.25+6.25)":
                    ret = CapacitorGradins.Item625625;
                    break;
                case "(60)+2x(120)":
                    ret = CapacitorGradins.Item602x120;
                    break;
                case "(60)+3x(120)":
                    ret = CapacitorGradins.Item603x120;
                    break;
                case "(60)+4x(120)":
                    ret = CapacitorGradins.Item604x120;
                    break;
                case "(60)+5x(120)":
                    ret = CapacitorGradins.Item605x120;
                    break;
                case "(60)+6x(120)":
                    ret = CapacitorGradins.Item606x120;
                    break;
                case "(60)+7x(120)":
                    ret = CapacitorGradins.Item607x120;
                    break;
                case "(60)+8x(120)":
                    ret = CapacitorGradins.Item608x120;
                    break;
                case "(60)+9x(120)":
                    ret = CapacitorGradins.Item609x120;
                    break;
                case "(60+60)+3x(120)":
                    ret = CapacitorGradins.Item60603x120;
                    break;
                case "(60+60)+4x(120)":
                    ret = CapacitorGradins.Item60604x120;
                    break;
                case "(60+60)+5x(120)":
                    ret = CapacitorGradins.Item60605x120;
                    break;
                case "(60+60)+6x(120)":
                    ret = CapacitorGradins.Item60606x120;
                    break;
                case "(60+60)+7x(120)":
                    ret = CapacitorGradins.Item60607x120;
                    break;
                case "(60+60)+8x(120)":
                    ret = CapacitorGradins.Item60608x120;
                    break;
                case "(60+60)+9x(120)":
                    ret = CapacitorGradins.Item60609x120;
                    break;
                // Bracketed and unbracketed repeats are separate labels. "10x(50)" maps to
                // Item10x50, while "10x50" further down maps to Item10x501. The same holds for
                // "10x(90)" against "10x90" (Item10x901), and for each "Nx(50)" / "Nx50" and
                // "Nx(90)" / "Nx90" pair below.
                case "10x(50)":
                    ret = CapacitorGradins.Item10x50;
                    break;
                case "10x(90)":
                    ret = CapacitorGradins.Item10x90;
                    break;
                case "10x100":
                    ret = CapacitorGradins.Item10x100;
                    break;
                case "10x120":
                    ret = CapacitorGradins.Item10x120;
                    break;
                case "10x15":
                    ret = CapacitorGradins.Item10x15;
                    break;
                case "10x30":
                    ret = CapacitorGradins.Item10x30;
                    break;
                case "10x35":
                    ret = CapacitorGradins.Item10x35;
                    break;
                case "10x40":
                    ret = CapacitorGradins.Item10x40;
                    break;
                // The trailing 1 is there because Item10x50 already belongs to "10x(50)". Swapping
                // the two members would silently export the other arrangement.
                case "10x50":
                    ret = CapacitorGradins.Item10x501;
                    break;
                case "10x60":
                    ret = CapacitorGradins.Item10x60;
                    break;
                case "10x70":
                    ret = CapacitorGradins.Item10x70;
                    break;
                case "10x90":
                    ret = CapacitorGradins.Item10x901;
                    break;
                case "11x(50)":
                    ret = CapacitorGradins.Item11x50;
                    break;
                case "11x100":
                    ret = CapacitorGradins.Item11x100;
                    break;
                case "11x15":
                    ret = CapacitorGradins.Item11x15;
                    break;
                // "11x2.5" and "11x25" (the next case) both reduce to 11x25 once the point is
                // dropped. The decimal label gets Item11x25 and the whole-number label gets
                // Item11x251. The same split applies to "3x2.5" and "3x25", "4x2.5" and "4x25",
                // "5x2.5" and "5x25", and "7x2.5" and "7x25".
                case "11x2.5":
                    ret = CapacitorGradins.Item11x25;
                    break;
                // The trailing 1 marks the whole-number 25 step. The 2.5 step above took the
                // unsuffixed name.
                case "11x25":
                    ret = CapacitorGradins.Item11x251;
                    break;
                case "11x30":
                    ret = CapacitorGradins.Item11x30;
                    break;
                case "11x45":
                    ret = CapacitorGradins.Item11x45;
                    break;
                case "11x5":
                    ret = CapacitorGradins.Item11x5;
                    break;
                case "11x50":
                    ret = CapacitorGradins.Item11x501;
                    break;
                case "11x60":
                    ret = CapacitorGradins.Item11x60;
                    break;
                case "12x(50)":
                    ret = CapacitorGradins.Item12x50;
                    break;
                case "12x100":
                    ret = CapacitorGradins.Item12x100;
                    break;
                case "12x30":
                    ret = CapacitorGradins.Item12x30;
                    break;
                case "12x40":
                    ret = CapacitorGradins.Item12x40;
                    break;
                case "12x5":
                    ret = CapacitorGradins.Item12x5;
                    break;
                case "12x50":
                    ret = CapacitorGradins.Item12x501;
                    break;
                case "12x60":
                    ret = CapacitorGradins.Item12x60;
                    break;
                case "13x(50)":
                    ret = CapacitorGradins.Item13x50;
                    break;
                case "13x15":
                    ret = CapacitorGradins.Item13x15;
                    break;
                case "13x25":
                    ret = CapacitorGradins.Item13x25;
                    break;
                case "13x30":
                    ret = CapacitorGradins.Item13x30;
                    break;
                case "13x35":
                    ret = CapacitorGradins.Item13x35;
                    break;
                case "13x40":
                    ret = CapacitorGradins.Item13x40;
                    break;
                case "13x45":
                    ret = CapacitorGradins.Item13x45;
                    break;
                case "13x5":
                    ret = CapacitorGradins.Item13x5;
                    break;
                case "13x60":
                    ret = CapacitorGradins.Item13x60;
                    break;
                case "14x(50)":
                    ret = CapacitorGradins.Item14x50;
                    break;
                case "14x15":
                    ret = CapacitorGradins.Item14x15;
                    break;
                case "14x30":
                    ret = CapacitorGradins.Item14x30;
                    break;
                case "14x60":
                    ret = CapacitorGradins.Item14x60;
                    break;
                // Bare numbers such as "15", "20" and "25" are labels in their own right. Each
                // maps to its own member, not to FIXE.
                case "15":
                    ret = CapacitorGradins.Item15;
                    break;
                case "15x(50)":
                    ret = CapacitorGradins.Item15x50;
                    break;
                case "15x15":
                    ret = CapacitorGradins.Item15x15;
                    break;
                case "15x30":
                    ret = CapacitorGradins.Item15x30;
                    break;
                case "15x35":
                    ret = CapacitorGradins.Item15x35;
                    break;
                case "15x40":
                    ret = CapacitorGradins.Item15x40;
                    break;
                case "15x45":
                    ret = CapacitorGradins.Item15x45;
                    break;
                case "15x60":
                    ret = CapacitorGradins.Item15x60;
                    break;
                case "16x60":
                    ret = CapacitorGradins.Item16x60;
                    break;
                case "17x30":
                    ret = CapacitorGradins.Item17x30;
                    break;
                case "17x45":
                    ret = CapacitorGradins.Item17x45;
                    break;
                case "17x60":
                    ret = CapacitorGradins.Item17x60;
                    break;
                case "18x15":
                    ret = CapacitorGradins.Item18x15;
                    break;
                case "18x60":
                    ret = CapacitorGradins.Item18x60;
                    break;
                case "19x30":
                    ret = CapacitorGradins.Item19x30;
                    break;
                case "19x45":
                    ret = CapacitorGradins.Item19x45;
                    break;
                case "19x60":
                    ret = CapacitorGradins.Item19x60;
                    break;
                case "20":
                    ret = CapacitorGradins.Item20;
                    break;
                case "20x60":
                    ret = CapacitorGradins.Item20x60;
                    break;
                case "25":
                    ret = CapacitorGradins.Item25;
                    break;
                // A count can also come before a bracketed group. "2x(30+60)+(60)" becomes
                // Item2x306060. The first "x" stays in the name and the brackets and plus signs
                // go.
                case "2x(30+60)+(60)":
                    ret = CapacitorGradins.Item2x306060;
                    break;
                case "2x(40+80)+(80)":
                    ret = CapacitorGradins.Item2x408080;
                    break;
                case "2x(50)":
                    ret = CapacitorGradins.Item2x50;
                    break;
                case "2x12.5":
                    ret = CapacitorGradins.Item2x125;
                    break;
                case "2x6.25":
                    ret = CapacitorGradins.Item2x625;
                    break;
                case "3x(50)":
                    ret = CapacitorGradins.Item3x50;
                    break;
                case "3x10":
                    ret = CapacitorGradins.Item3x10;
                    break;
                case "3x12.5":
                    ret = CapacitorGradins.Item3x125;
                    break;
                case "3x15":
                    ret = CapacitorGradins.Item3x15;
                    break;
                case "3x2.5":
                    ret = CapacitorGradins.Item3x25;
                    break;
                case "3x25":
                    ret = CapacitorGradins.Item3x251;
                    break;
                case "3x30":
                    ret = CapacitorGradins.Item3x30;
                    break;
                case "3x5":
                    ret = CapacitorGradins.Item3x5;
                    break;
                case "3x50":
                    ret = CapacitorGradins.Item3x501;
                    break;
                case "3x7.5":
                    ret = CapacitorGradins.Item3x75;
                    break;
                case "4x(50)":
                    ret = CapacitorGradins.Item4x50;
                    break;
                case "4x10":
                    ret = CapacitorGradins.Item4x10;
                    break;
                case "4x12.5":
                    ret = CapacitorGradins.Item4x125;
                    break;
                case "4x15":
                    ret = CapacitorGradins.Item4x15;
                    break;
                case "4x2.5":
                    ret = CapacitorGradins.Item4x25;
                    break;
                case "4x20":
                    ret = CapacitorGradins.Item4x20;
                    break;
                case "4x25":
                    ret = CapacitorGradins.Item4x251;
                    break;
                case "4x5":
                    ret = CapacitorGradins.Item4x5;
                    break;
                case "4x50":
                    ret = CapacitorGradins.Item4x501;
                    break;
                case "4x7.5":
                    ret = CapacitorGradins.Item4x75;
                    break;
                case "5x(50)":
                    ret = CapacitorGradins.Item5x50;
                    break;
                case "5x(90)":
                    ret = CapacitorGradins.Item5x90;
                    break;
                case "5x10":
                    ret = CapacitorGradins.Item5x10;
                    break;
                case "5x12.5":
                    ret = CapacitorGradins.Item5x125;
                    break;
                case "5x15":
                    ret = CapacitorGradins.Item5x15;
                    break;
                case "5x2.5":
                    ret = CapacitorGradins.Item5x25;
                    break;
                case "5x20":
                    ret = CapacitorGradins.Item5x20;
                    break;
                case "5x25":
                    ret = CapacitorGradins.Item5x251;
                    break;
                case "5x30":
                    ret = CapacitorGradins.Item5x30;
                    break;
                case "5x40":
                    ret = CapacitorGradins.Item5x40;
                    break;
                case "5x5":
                    ret = CapacitorGradins.Item5x5;
                    break;
                case "5x50":
                    ret = CapacitorGradins.Item5x501;
                    break;
                case "5x60":
                    ret = CapacitorGradins.Item5x60;
                    break;
                case "5x90":
                    ret = CapacitorGradins.Item5x901;
                    break;
                case "6x(50)":
                    ret = CapacitorGradins.Item6x50;
                    break;
                case "6x(90)":
                    ret = CapacitorGradins.Item6x90;
                    break;
                case "6x10":
                    ret = CapacitorGradins.Item6x10;
                    break;
                case "6x100":
                    ret = CapacitorGradins.Item6x100;
                    break;
                case "6x12.5":
                    ret = CapacitorGradins.Item6x125;
                    break;
                case "6x15":
                    ret = CapacitorGradins.Item6x15;
                    break;
                case "6x20":
                    ret = CapacitorGradins.Item6x20;
                    break;
                case "6x25":
                    ret = CapacitorGradins.Item6x25;
                    break;
                case "6x30":
                    ret = CapacitorGradins.Item6x30;
                    break;
                case "6x35":
                    ret = CapacitorGradins.Item6x35;
                    break;
                case "6x40":
                    ret = CapacitorGradins.Item6x40;
                    break;
                case "6x5":
                    ret = CapacitorGradins.Item6x5;
                    break;
                case "6x50":
                    ret = CapacitorGradins.Item6x501;
                    break;
                case "6x7.5":
                    ret = CapacitorGradins.Item6x75;
                    break;
                case "6x70":
                    ret = CapacitorGradins.Item6x70;
                    break;
                case "6x90":
                    ret = CapacitorGradins.Item6x901;
                    break;
                case "7x(50)":
                    ret = CapacitorGradins.Item7x50;
                    break;
                case "7x(90)":
                    ret = CapacitorGradins.Item7x90;
                    break;
                case "7x10":
                    ret = CapacitorGradins.Item7x10;
                    break;
                case "7x100":
                    ret = CapacitorGradins.Item7x100;
                    break;
                case "7x15":
                    ret = CapacitorGradins.Item7x15;
                    break;
                case "7x2.5":
                    ret = CapacitorGradins.Item7x25;
                    break;
                case "7x20":
                    ret = CapacitorGradins.Item7x20;
                    break;
                case "7x25":
                    ret = CapacitorGradins.Item7x251;
                    break;
                case "7x30":
                    ret = CapacitorGradins.Item7x30;
                    break;
                case "7x35":
                    ret = CapacitorGradins.Item7x35;
                    break;
                case "7x40":
                    ret = CapacitorGradins.Item7x40;
                    break;
                case "7x45":
                    ret = CapacitorGradins.Item7x45;
                    break;
                case "7x5":
                    ret = CapacitorGradins.Item7x5;
                    break;
                case "7x50":
                    ret = CapacitorGradins.Item7x501;
                    break;
                case "7x60":
                    ret = CapacitorGradins.Item7x60;
                    break;
                case "7x90":
                    ret = CapacitorGradins.Item7x901;
                    break;
                case "8x(50)":
                    ret = CapacitorGradins.Item8x50;
                    break;
                case "8x(90)":
                    ret = CapacitorGradins.Item8x90;
                    break;
                case "8x10":
                    ret = CapacitorGradins.Item8x10;
                    break;
                case "8x100":
                    ret = CapacitorGradins.Item8x100;
                    break;
                case "8x12.5":
                    ret = CapacitorGradins.Item8x125;
                    break;
                case "8x120":
                    ret = CapacitorGradins.Item8x120;
                    break;
                case "8x15":
                    ret = CapacitorGradins.Item8x15;
                    break;
                case "8x20":
                    ret = CapacitorGradins.Item8x20;
                    break;
                case "8x30":
                    ret = CapacitorGradins.Item8x30;
                    break;
                case "8x35":
                    ret = CapacitorGradins.Item8x35;
                    break;
                case "8x40":
                    ret = CapacitorGradins.Item8x40;
                    break;
                case "8x45":
                    ret = CapacitorGradins.Item8x45;
                    break;
                case "8x5":
                    ret = CapacitorGradins.Item8x5;
                    break;
                case "8x50":
                    ret = CapacitorGradins.Item8x501;
                    break;
                case "8x60":
                    ret = CapacitorGradins.Item8x60;
                    break;
                case "8x7.5":
                    ret = CapacitorGradins.Item8x75;
                    break;
                case "8x70":
                    ret = CapacitorGradins.Item8x70;
                    break;
                case "8x90":
                    ret = CapacitorGradins.Item8x901;
                    break;
                case "9x(50)":
                    ret = CapacitorGradins.Item9x50;
                    break;
                case "9x(90)":
                    ret = CapacitorGradins.Item9x90;
                    break;
                case "9x10":
                    ret = CapacitorGradins.Item9x10;
                    break;
                case "9x100":
                    ret = CapacitorGradins.Item9x100;
                    break;
                case "9x12.5":
                    ret = CapacitorGradins.Item9x125;
                    break;
                case "9x120":
                    ret = CapacitorGradins.Item9x120;
                    break;
                case "9x15":
                    ret = CapacitorGradins.Item9x15;
                    break;
                case "9x20":
                    ret = CapacitorGradins.Item9x20;
                    break;
                // "9x25" maps to Item9x25 with no trailing 1. No "9x2.5" label is listed, so
                // nothing collides with it. If a 2.5 variant is ever added here, its member name
                // would clash with this one.
                case "9x25":
                    ret = CapacitorGradins.Item9x25;
                    break;
                case "9x30":
                    ret = CapacitorGradins.Item9x30;
                    break;
                case "9x35":
                    ret = CapacitorGradins.Item9x35;
                    break;
                case "9x40":
                    ret = CapacitorGradins.Item9x40;
                    break;
                case "9x45":
                    ret = CapacitorGradins.Item9x45;
                    break;
                case "9x5":
                    ret = CapacitorGradins.Item9x5;
                    break;
                case "9x50":
                    ret = CapacitorGradins.Item9x501;
                    break;
                case "9x60":
                    ret = CapacitorGradins.Item9x60;
                    break;
                case "9x70":
                    ret = CapacitorGradins.Item9x70;
                    break;
                case "9x90":
                    ret = CapacitorGradins.Item9x901;
                    break;
                // An explicit "FIXE" label gives the same result as an unknown label. The caller
                // cannot tell the two apart from the returned value.
                case "FIXE":
                    ret = CapacitorGradins.FIXE;
                    break;
                // Any label not listed above, including null and the empty string, keeps the FIXE
                // value set before the switch. No error is raised or logged, so a misspelt label
                // exports as a fixed bank without any warning.
                default:
                    break;
            }
            // Exactly one value comes out for every input. Each case assigns ret at most once and
            // then breaks, so the order of the cases does not change the result. Duplicate case
            // labels would not compile, which keeps each string tied to a single member.
            return ret;
        }

        #endregion Methods 
    }
}
