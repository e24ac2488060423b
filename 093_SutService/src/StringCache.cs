// The code's obfuscated string table (GetString0 to GetString152). Its texts are not decoded or
// restored: each getter returns only a marker of its own index ("S0", "S1", ...), see the README.
using System.Globalization;

internal static class StringCache
{
    private static string Marker(int index)
    {
        return "S" + index.ToString(CultureInfo.InvariantCulture);
    }

    internal static string GetString0()
    {
        return Marker(0);
    }

    internal static string GetString1()
    {
        return Marker(1);
    }

    internal static string GetString2()
    {
        return Marker(2);
    }

    internal static string GetString3()
    {
        return Marker(3);
    }

    internal static string GetString4()
    {
        return Marker(4);
    }

    internal static string GetString5()
    {
        return Marker(5);
    }

    internal static string GetString6()
    {
        return Marker(6);
    }

    internal static string GetString7()
    {
        return Marker(7);
    }

    internal static string GetString8()
    {
        return Marker(8);
    }

    internal static string GetString9()
    {
        return Marker(9);
    }

    internal static string GetString10()
    {
        return Marker(10);
    }

    internal static string GetString11()
    {
        return Marker(11);
    }

    internal static string GetString12()
    {
        return Marker(12);
    }

    internal static string GetString13()
    {
        return Marker(13);
    }

    internal static string GetString14()
    {
        return Marker(14);
    }

    internal static string GetString15()
    {
        return Marker(15);
    }

    internal static string GetString16()
    {
        return Marker(16);
    }

    internal static string GetString17()
    {
        return Marker(17);
    }

    internal static string GetString18()
    {
        return Marker(18);
    }

    internal static string GetString19()
    {
        return Marker(19);
    }

    internal static string GetString20()
    {
        return Marker(20);
    }

    internal static string GetString21()
    {
        return Marker(21);
    }

    internal static string GetString22()
    {
        return Marker(22);
    }

    internal static string GetString23()
    {
        return Marker(23);
    }

    internal static string GetString24()
    {
        return Marker(24);
    }

    internal static string GetString25()
    {
        return Marker(25);
    }

    internal static string GetString26()
    {
        return Marker(26);
    }

    internal static string GetString27()
    {
        return Marker(27);
    }

    internal static string GetString28()
    {
        return Marker(28);
    }

    internal static string GetString29()
    {
        return Marker(29);
    }

    internal static string GetString30()
    {
        return Marker(30);
    }

    internal static string GetString31()
    {
        return Marker(31);
    }

    internal static string GetString32()
    {
        return Marker(32);
    }

    internal static string GetString33()
    {
        return Marker(33);
    }

    internal static string GetString34()
    {
        return Marker(34);
    }

    internal static string GetString35()
    {
        return Marker(35);
    }

    internal static string GetString36()
    {
        return Marker(36);
    }

    internal static string GetString37()
    {
        return Marker(37);
    }

    internal static string GetString38()
    {
        return Marker(38);
    }

    internal static string GetString39()
    {
        return Marker(39);
    }

    internal static string GetString40()
    {
        return Marker(40);
    }

    internal static string GetString41()
    {
        return Marker(41);
    }

    internal static string GetString42()
    {
        return Marker(42);
    }

    internal static string GetString43()
    {
        return Marker(43);
    }

    internal static string GetString44()
    {
        return Marker(44);
    }

    internal static string GetString45()
    {
        return Marker(45);
    }

    internal static string GetString46()
    {
        return Marker(46);
    }

    internal static string GetString47()
    {
        return Marker(47);
    }

    internal static string GetString48()
    {
        return Marker(48);
    }

    internal static string GetString49()
    {
        return Marker(49);
    }

    internal static string GetString50()
    {
        return Marker(50);
    }

    internal static string GetString51()
    {
        return Marker(51);
    }

    internal static string GetString52()
    {
        return Marker(52);
    }

    internal static string GetString53()
    {
        return Marker(53);
    }

    internal static string GetString54()
    {
        return Marker(54);
    }

    internal static string GetString55()
    {
        return Marker(55);
    }

    internal static string GetString56()
    {
        return Marker(56);
    }

    internal static string GetString57()
    {
        return Marker(57);
    }

    internal static string GetString58()
    {
        return Marker(58);
    }

    internal static string GetString59()
    {
        return Marker(59);
    }

    internal static string GetString60()
    {
        return Marker(60);
    }

    internal static string GetString61()
    {
        return Marker(61);
    }

    internal static string GetString62()
    {
        return Marker(62);
    }

    internal static string GetString63()
    {
        return Marker(63);
    }

    internal static string GetString64()
    {
        return Marker(64);
    }

    internal static string GetString65()
    {
        return Marker(65);
    }

    internal static string GetString66()
    {
        return Marker(66);
    }

    internal static string GetString67()
    {
        return Marker(67);
    }

    internal static string GetString68()
    {
        return Marker(68);
    }

    internal static string GetString69()
    {
        return Marker(69);
    }

    internal static string GetString70()
    {
        return Marker(70);
    }

    internal static string GetString71()
    {
        return Marker(71);
    }

    internal static string GetString72()
    {
        return Marker(72);
    }

    internal static string GetString73()
    {
        return Marker(73);
    }

    internal static string GetString74()
    {
        return Marker(74);
    }

    internal static string GetString75()
    {
        return Marker(75);
    }

    internal static string GetString76()
    {
        return Marker(76);
    }

    internal static string GetString77()
    {
        return Marker(77);
    }

    internal static string GetString78()
    {
        return Marker(78);
    }

    internal static string GetString79()
    {
        return Marker(79);
    }

    internal static string GetString80()
    {
        return Marker(80);
    }

    internal static string GetString81()
    {
        return Marker(81);
    }

    internal static string GetString82()
    {
        return Marker(82);
    }

    internal static string GetString83()
    {
        return Marker(83);
    }

    internal static string GetString84()
    {
        return Marker(84);
    }

    internal static string GetString85()
    {
        return Marker(85);
    }

    internal static string GetString86()
    {
        return Marker(86);
    }

    internal static string GetString87()
    {
        return Marker(87);
    }

    internal static string GetString88()
    {
        return Marker(88);
    }

    internal static string GetString89()
    {
        return Marker(89);
    }

    internal static string GetString90()
    {
        return Marker(90);
    }

    internal static string GetString91()
    {
        return Marker(91);
    }

    internal static string GetString92()
    {
        return Marker(92);
    }

    internal static string GetString93()
    {
        return Marker(93);
    }

    internal static string GetString94()
    {
        return Marker(94);
    }

    internal static string GetString95()
    {
        return Marker(95);
    }

    internal static string GetString96()
    {
        return Marker(96);
    }

    internal static string GetString97()
    {
        return Marker(97);
    }

    internal static string GetString98()
    {
        return Marker(98);
    }

    internal static string GetString99()
    {
        return Marker(99);
    }

    internal static string GetString100()
    {
        return Marker(100);
    }

    internal static string GetString101()
    {
        return Marker(101);
    }

    internal static string GetString102()
    {
        return Marker(102);
    }

    internal static string GetString103()
    {
        return Marker(103);
    }

    internal static string GetString104()
    {
        return Marker(104);
    }

    internal static string GetString105()
    {
        return Marker(105);
    }

    internal static string GetString106()
    {
        return Marker(106);
    }

    internal static string GetString107()
    {
        return Marker(107);
    }

    internal static string GetString108()
    {
        return Marker(108);
    }

    internal static string GetString109()
    {
        return Marker(109);
    }

    internal static string GetString110()
    {
        return Marker(110);
    }

    internal static string GetString111()
    {
        return Marker(111);
    }

    internal static string GetString112()
    {
        return Marker(112);
    }

    internal static string GetString113()
    {
        return Marker(113);
    }

    internal static string GetString114()
    {
        return Marker(114);
    }

    internal static string GetString115()
    {
        return Marker(115);
    }

    internal static string GetString116()
    {
        return Marker(116);
    }

    internal static string GetString117()
    {
        return Marker(117);
    }

    internal static string GetString118()
    {
        return Marker(118);
    }

    internal static string GetString119()
    {
        return Marker(119);
    }

    internal static string GetString120()
    {
        return Marker(120);
    }

    internal static string GetString121()
    {
        return Marker(121);
    }

    internal static string GetString122()
    {
        return Marker(122);
    }

    internal static string GetString123()
    {
        return Marker(123);
    }

    internal static string GetString124()
    {
        return Marker(124);
    }

    internal static string GetString125()
    {
        return Marker(125);
    }

    internal static string GetString126()
    {
        return Marker(126);
    }

    internal static string GetString127()
    {
        return Marker(127);
    }

    internal static string GetString128()
    {
        return Marker(128);
    }

    internal static string GetString129()
    {
        return Marker(129);
    }

    internal static string GetString130()
    {
        return Marker(130);
    }

    internal static string GetString131()
    {
        return Marker(131);
    }

    internal static string GetString132()
    {
        return Marker(132);
    }

    internal static string GetString133()
    {
        return Marker(133);
    }

    internal static string GetString134()
    {
        return Marker(134);
    }

    internal static string GetString135()
    {
        return Marker(135);
    }

    internal static string GetString136()
    {
        return Marker(136);
    }

    internal static string GetString137()
    {
        return Marker(137);
    }

    internal static string GetString138()
    {
        return Marker(138);
    }

    internal static string GetString139()
    {
        return Marker(139);
    }

    internal static string GetString140()
    {
        return Marker(140);
    }

    internal static string GetString141()
    {
        return Marker(141);
    }

    internal static string GetString142()
    {
        return Marker(142);
    }

    internal static string GetString143()
    {
        return Marker(143);
    }

    internal static string GetString144()
    {
        return Marker(144);
    }

    internal static string GetString145()
    {
        return Marker(145);
    }

    internal static string GetString146()
    {
        return Marker(146);
    }

    internal static string GetString147()
    {
        return Marker(147);
    }

    internal static string GetString148()
    {
        return Marker(148);
    }

    internal static string GetString149()
    {
        return Marker(149);
    }

    internal static string GetString150()
    {
        return Marker(150);
    }

    internal static string GetString151()
    {
        return Marker(151);
    }

    internal static string GetString152()
    {
        return Marker(152);
    }
}
