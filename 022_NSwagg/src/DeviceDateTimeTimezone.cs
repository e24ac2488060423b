namespace NSwagg
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum DeviceDateTimeTimezone
    {
        /// <summary>UTC</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"UTC")]
        UTC = 0,

        /// <summary>Africa/Abidjan</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Abidjan")]
        Africa_Abidjan = 1,

        /// <summary>Africa/Accra</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Accra")]
        Africa_Accra = 2,

        /// <summary>Africa/Addis_Ababa</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Addis Ababa")]
        Africa_Addis_Ababa = 3,

        /// <summary>Africa/Algiers</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Algiers")]
        Africa_Algiers = 4,

        /// <summary>Africa/Asmara</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Asmara")]
        Africa_Asmara = 5,

        /// <summary>Africa/Bamako</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Bamako")]
        Africa_Bamako = 6,

        /// <summary>Africa/Bangui</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Bangui")]
        Africa_Bangui = 7,

        /// <summary>Africa/Banjul</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Banjul")]
        Africa_Banjul = 8,

        /// <summary>Africa/Bissau</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Bissau")]
        Africa_Bissau = 9,

        /// <summary>Africa/Blantyre</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Blantyre")]
        Africa_Blantyre = 10,

        /// <summary>Africa/Brazzaville</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Brazzaville")]
        Africa_Brazzaville = 11,

        /// <summary>Africa/Bujumbura</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Bujumbura")]
        Africa_Bujumbura = 12,

        /// <summary>Africa/Cairo</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Cairo")]
        Africa_Cairo = 13,

        /// <summary>Africa/Casablanca</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Casablanca")]
        Africa_Casablanca = 14,

        /// <summary>Africa/Ceuta</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Ceuta")]
        Africa_Ceuta = 15,

        /// <summary>Africa/Conakry</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Conakry")]
        Africa_Conakry = 16,

        /// <summary>Africa/Dakar</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Dakar")]
        Africa_Dakar = 17,

        /// <summary>Africa/Dar_es_Salaam</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Dar es Salaam")]
        Africa_Dar_es_Salaam = 18,

        /// <summary>Africa/Djibouti</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Djibouti")]
        Africa_Djibouti = 19,

        /// <summary>Africa/Douala</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Douala")]
        Africa_Douala = 20,

        /// <summary>Africa/El_Aaiun</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/El Aaiun")]
        Africa_El_Aaiun = 21,

        /// <summary>Africa/Freetown</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Freetown")]
        Africa_Freetown = 22,

        /// <summary>Africa/Gaborone</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Gaborone")]
        Africa_Gaborone = 23,

        /// <summary>Africa/Harare</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Harare")]
        Africa_Harare = 24,

        /// <summary>Africa/Johannesburg</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Johannesburg")]
        Africa_Johannesburg = 25,

        /// <summary>Africa/Juba</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Juba")]
        Africa_Juba = 26,

        /// <summary>Africa/Kampala</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Kampala")]
        Africa_Kampala = 27,

        /// <summary>Africa/Khartoum</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Khartoum")]
        Africa_Khartoum = 28,

        /// <summary>Africa/Kigali</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Kigali")]
        Africa_Kigali = 29,

        /// <summary>Africa/Kinshasa</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Kinshasa")]
        Africa_Kinshasa = 30,

        /// <summary>Africa/Lagos</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Lagos")]
        Africa_Lagos = 31,

        /// <summary>Africa/Libreville</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Libreville")]
        Africa_Libreville = 32,

        /// <summary>Africa/Lome</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Lome")]
        Africa_Lome = 33,

        /// <summary>Africa/Luanda</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Luanda")]
        Africa_Luanda = 34,

        /// <summary>Africa/Lubumbashi</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Lubumbashi")]
        Africa_Lubumbashi = 35,

        /// <summary>Africa/Lusaka</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Lusaka")]
        Africa_Lusaka = 36,

        /// <summary>Africa/Malabo</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Malabo")]
        Africa_Malabo = 37,

        /// <summary>Africa/Maputo</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Maputo")]
        Africa_Maputo = 38,

        /// <summary>Africa/Maseru</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Maseru")]
        Africa_Maseru = 39,

        /// <summary>Africa/Mbabane</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Mbabane")]
        Africa_Mbabane = 40,

        /// <summary>Africa/Mogadishu</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Mogadishu")]
        Africa_Mogadishu = 41,

        /// <summary>Africa/Monrovia</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Monrovia")]
        Africa_Monrovia = 42,

        /// <summary>Africa/Nairobi</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Nairobi")]
        Africa_Nairobi = 43,

        /// <summary>Africa/Ndjamena</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Ndjamena")]
        Africa_Ndjamena = 44,

        /// <summary>Africa/Niamey</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Niamey")]
        Africa_Niamey = 45,

        /// <summary>Africa/Nouakchott</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Nouakchott")]
        Africa_Nouakchott = 46,

        /// <summary>Africa/Ouagadougou</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Ouagadougou")]
        Africa_Ouagadougou = 47,

        /// <summary>Africa/Porto_Novo</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Porto-Novo")]
        Africa_PortoNovo = 48,

        /// <summary>Africa/Sao_Tome</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Sao Tome")]
        Africa_Sao_Tome = 49,

        /// <summary>Africa/Tripoli</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Tripoli")]
        Africa_Tripoli = 50,

        /// <summary>Africa/Tunis</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Tunis")]
        Africa_Tunis = 51,

        /// <summary>Africa/Windhoek</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Africa/Windhoek")]
        Africa_Windhoek = 52,

        /// <summary>America/Adak</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Adak")]
        America_Adak = 53,

        /// <summary>America/Anchorage</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Anchorage")]
        America_Anchorage = 54,

        /// <summary>America/Anguilla</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Anguilla")]
        America_Anguilla = 55,

        /// <summary>America/Antigua</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Antigua")]
        America_Antigua = 56,

        /// <summary>America/Araguaina</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Araguaina")]
        America_Araguaina = 57,

        /// <summary>America/Argentina/Buenos_Aires</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Argentina/Buenos Aires")]
        America_Argentina_Buenos_Aires = 58,

        /// <summary>America/Argentina/Catamarca</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Argentina/Catamarca")]
        America_Argentina_Catamarca = 59,

        /// <summary>America/Argentina/Cordoba</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Argentina/Cordoba")]
        America_Argentina_Cordoba = 60,

        /// <summary>America/Argentina/Jujuy</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Argentina/Jujuy")]
        America_Argentina_Jujuy = 61,

        /// <summary>America/Argentina/La_Rioja</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Argentina/La Rioja")]
        America_Argentina_La_Rioja = 62,

        /// <summary>America/Argentina/Mendoza</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Argentina/Mendoza")]
        America_Argentina_Mendoza = 63,

        /// <summary>America/Argentina/Rio_Gallegos</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Argentina/Rio Gallegos")]
        America_Argentina_Rio_Gallegos = 64,

        /// <summary>America/Argentina/Salta</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Argentina/Salta")]
        America_Argentina_Salta = 65,

        /// <summary>America/Argentina/San_Juan</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Argentina/San Juan")]
        America_Argentina_San_Juan = 66,

        /// <summary>America/Argentina/San_Luis</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Argentina/San Luis")]
        America_Argentina_San_Luis = 67,

        /// <summary>America/Argentina/Tucuman</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Argentina/Tucuman")]
        America_Argentina_Tucuman = 68,

        /// <summary>America/Argentina/Ushuaia</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Argentina/Ushuaia")]
        America_Argentina_Ushuaia = 69,

        /// <summary>America/Aruba</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Aruba")]
        America_Aruba = 70,

        /// <summary>America/Asuncion</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Asuncion")]
        America_Asuncion = 71,

        /// <summary>America/Atikokan</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Atikokan")]
        America_Atikokan = 72,

        /// <summary>America/Bahia</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Bahia")]
        America_Bahia = 73,

        /// <summary>America/Bahia_Banderas</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Bahia Banderas")]
        America_Bahia_Banderas = 74,

        /// <summary>America/Barbados</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Barbados")]
        America_Barbados = 75,

        /// <summary>America/Belem</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Belem")]
        America_Belem = 76,

        /// <summary>America/Belize</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Belize")]
        America_Belize = 77,

        /// <summary>America/Blanc_Sablon</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Blanc-Sablon")]
        America_BlancSablon = 78,

        /// <summary>America/Boa_Vista</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Boa Vista")]
        America_Boa_Vista = 79,

        /// <summary>America/Bogota</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Bogota")]
        America_Bogota = 80,

        /// <summary>America/Boise</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Boise")]
        America_Boise = 81,

        /// <summary>America/Cambridge_Bay</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Cambridge Bay")]
        America_Cambridge_Bay = 82,

        /// <summary>America/Campo_Grande</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Campo Grande")]
        America_Campo_Grande = 83,

        /// <summary>America/Cancun</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Cancun")]
        America_Cancun = 84,

        /// <summary>America/Caracas</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Caracas")]
        America_Caracas = 85,

        /// <summary>America/Cayenne</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Cayenne")]
        America_Cayenne = 86,

        /// <summary>America/Cayman</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Cayman")]
        America_Cayman = 87,

        /// <summary>America/Chicago</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Chicago")]
        America_Chicago = 88,

        /// <summary>America/Chihuahua</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Chihuahua")]
        America_Chihuahua = 89,

        /// <summary>America/Costa_Rica</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Costa Rica")]
        America_Costa_Rica = 90,

        /// <summary>America/Creston</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Creston")]
        America_Creston = 91,

        /// <summary>America/Cuiaba</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Cuiaba")]
        America_Cuiaba = 92,

        /// <summary>America/Curacao</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Curacao")]
        America_Curacao = 93,

        /// <summary>America/Danmarkshavn</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Danmarkshavn")]
        America_Danmarkshavn = 94,

        /// <summary>America/Dawson</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Dawson")]
        America_Dawson = 95,

        /// <summary>America/Dawson_Creek</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Dawson Creek")]
        America_Dawson_Creek = 96,

        /// <summary>America/Denver</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Denver")]
        America_Denver = 97,

        /// <summary>America/Detroit</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Detroit")]
        America_Detroit = 98,

        /// <summary>America/Dominica</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Dominica")]
        America_Dominica = 99,

        /// <summary>America/Edmonton</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Edmonton")]
        America_Edmonton = 100,

        /// <summary>America/Eirunepe</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Eirunepe")]
        America_Eirunepe = 101,

        /// <summary>America/El_Salvador</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/El Salvador")]
        America_El_Salvador = 102,

        /// <summary>America/Fort_Nelson</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Fort Nelson")]
        America_Fort_Nelson = 103,

        /// <summary>America/Fortaleza</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Fortaleza")]
        America_Fortaleza = 104,

        /// <summary>America/Glace_Bay</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Glace Bay")]
        America_Glace_Bay = 105,

        /// <summary>America/Godthab</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Godthab")]
        America_Godthab = 106,

        /// <summary>America/Goose_Bay</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Goose Bay")]
        America_Goose_Bay = 107,

        /// <summary>America/Grand_Turk</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Grand Turk")]
        America_Grand_Turk = 108,

        /// <summary>America/Grenada</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Grenada")]
        America_Grenada = 109,

        /// <summary>America/Guadeloupe</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Guadeloupe")]
        America_Guadeloupe = 110,

        /// <summary>America/Guatemala</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Guatemala")]
        America_Guatemala = 111,

        /// <summary>America/Guayaquil</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Guayaquil")]
        America_Guayaquil = 112,

        /// <summary>America/Guyana</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Guyana")]
        America_Guyana = 113,

        /// <summary>America/Halifax</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Halifax")]
        America_Halifax = 114,

        /// <summary>America/Havana</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Havana")]
        America_Havana = 115,

        /// <summary>America/Hermosillo</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Hermosillo")]
        America_Hermosillo = 116,

        /// <summary>America/Indiana/Indianapolis</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Indiana/Indianapolis")]
        America_Indiana_Indianapolis = 117,

        /// <summary>America/Indiana/Knox</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Indiana/Knox")]
        America_Indiana_Knox = 118,

        /// <summary>America/Indiana/Marengo</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Indiana/Marengo")]
        America_Indiana_Marengo = 119,

        /// <summary>America/Indiana/Petersburg</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Indiana/Petersburg")]
        America_Indiana_Petersburg = 120,

        /// <summary>America/Indiana/Tell_City</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Indiana/Tell City")]
        America_Indiana_Tell_City = 121,

        /// <summary>America/Indiana/Vevay</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Indiana/Vevay")]
        America_Indiana_Vevay = 122,

        /// <summary>America/Indiana/Vincennes</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Indiana/Vincennes")]
        America_Indiana_Vincennes = 123,

        /// <summary>America/Indiana/Winamac</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Indiana/Winamac")]
        America_Indiana_Winamac = 124,

        /// <summary>America/Inuvik</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Inuvik")]
        America_Inuvik = 125,

        /// <summary>America/Iqaluit</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Iqaluit")]
        America_Iqaluit = 126,

        /// <summary>America/Jamaica</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Jamaica")]
        America_Jamaica = 127,

        /// <summary>America/Juneau</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Juneau")]
        America_Juneau = 128,

        /// <summary>America/Kentucky/Louisville</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Kentucky/Louisville")]
        America_Kentucky_Louisville = 129,

        /// <summary>America/Kentucky/Monticello</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Kentucky/Monticello")]
        America_Kentucky_Monticello = 130,

        /// <summary>America/Kralendijk</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Kralendijk")]
        America_Kralendijk = 131,

        /// <summary>America/La_Paz</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/La Paz")]
        America_La_Paz = 132,

        /// <summary>America/Lima</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Lima")]
        America_Lima = 133,

        /// <summary>America/Los_Angeles</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Los Angeles")]
        America_Los_Angeles = 134,

        /// <summary>America/Lower_Princes</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Lower Princes")]
        America_Lower_Princes = 135,

        /// <summary>America/Maceio</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Maceio")]
        America_Maceio = 136,

        /// <summary>America/Managua</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Managua")]
        America_Managua = 137,

        /// <summary>America/Manaus</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Manaus")]
        America_Manaus = 138,

        /// <summary>America/Marigot</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Marigot")]
        America_Marigot = 139,

        /// <summary>America/Martinique</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Martinique")]
        America_Martinique = 140,

        /// <summary>America/Matamoros</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Matamoros")]
        America_Matamoros = 141,

        /// <summary>America/Mazatlan</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Mazatlan")]
        America_Mazatlan = 142,

        /// <summary>America/Menominee</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Menominee")]
        America_Menominee = 143,

        /// <summary>America/Merida</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Merida")]
        America_Merida = 144,

        /// <summary>America/Metlakatla</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Metlakatla")]
        America_Metlakatla = 145,

        /// <summary>America/Mexico_City</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Mexico City")]
        America_Mexico_City = 146,

        /// <summary>America/Miquelon</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Miquelon")]
        America_Miquelon = 147,

        /// <summary>America/Moncton</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Moncton")]
        America_Moncton = 148,

        /// <summary>America/Monterrey</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Monterrey")]
        America_Monterrey = 149,

        /// <summary>America/Montevideo</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Montevideo")]
        America_Montevideo = 150,

        /// <summary>America/Montserrat</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Montserrat")]
        America_Montserrat = 151,

        /// <summary>America/Nassau</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Nassau")]
        America_Nassau = 152,

        /// <summary>America/New_York</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/New York")]
        America_New_York = 153,

        /// <summary>America/Nipigon</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Nipigon")]
        America_Nipigon = 154,

        /// <summary>America/Nome</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Nome")]
        America_Nome = 155,

        /// <summary>America/Noronha</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Noronha")]
        America_Noronha = 156,

        /// <summary>America/North_Dakota/Beulah</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/North Dakota/Beulah")]
        America_North_Dakota_Beulah = 157,

        /// <summary>America/North_Dakota/Center</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/North Dakota/Center")]
        America_North_Dakota_Center = 158,

        /// <summary>America/North_Dakota/New_Salem</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/North Dakota/New Salem")]
        America_North_Dakota_New_Salem = 159,

        /// <summary>America/Ojinaga</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Ojinaga")]
        America_Ojinaga = 160,

        /// <summary>America/Panama</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Panama")]
        America_Panama = 161,

        /// <summary>America/Pangnirtung</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Pangnirtung")]
        America_Pangnirtung = 162,

        /// <summary>America/Paramaribo</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Paramaribo")]
        America_Paramaribo = 163,

        /// <summary>America/Phoenix</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Phoenix")]
        America_Phoenix = 164,

        /// <summary>America/Port_of_Spain</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Port of Spain")]
        America_Port_of_Spain = 165,

        /// <summary>America/Port_au_Prince</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Port-au-Prince")]
        America_PortAuPrince = 166,

        /// <summary>America/Porto_Velho</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Porto Velho")]
        America_Porto_Velho = 167,

        /// <summary>America/Puerto_Rico</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Puerto Rico")]
        America_Puerto_Rico = 168,

        /// <summary>America/Punta_Arenas</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Punta Arenas")]
        America_Punta_Arenas = 169,

        /// <summary>America/Rainy_River</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Rainy River")]
        America_Rainy_River = 170,

        /// <summary>America/Rankin_Inlet</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Rankin Inlet")]
        America_Rankin_Inlet = 171,

        /// <summary>America/Recife</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Recife")]
        America_Recife = 172,

        /// <summary>America/Regina</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Regina")]
        America_Regina = 173,

        /// <summary>America/Resolute</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Resolute")]
        America_Resolute = 174,

        /// <summary>America/Rio_Branco</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Rio Branco")]
        America_Rio_Branco = 175,

        /// <summary>America/Santarem</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Santarem")]
        America_Santarem = 176,

        /// <summary>America/Santiago</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Santiago")]
        America_Santiago = 177,

        /// <summary>America/Santo_Domingo</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Santo Domingo")]
        America_Santo_Domingo = 178,

        /// <summary>America/Sao_Paulo</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Sao Paulo")]
        America_Sao_Paulo = 179,

        /// <summary>America/Scoresbysund</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Scoresbysund")]
        America_Scoresbysund = 180,

        /// <summary>America/Sitka</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Sitka")]
        America_Sitka = 181,

        /// <summary>America/St_Barthelemy</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/St Barthelemy")]
        America_St_Barthelemy = 182,

        /// <summary>America/St_Johns</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/St Johns")]
        America_St_Johns = 183,

        /// <summary>America/St_Kitts</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/St Kitts")]
        America_St_Kitts = 184,

        /// <summary>America/St_Lucia</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/St Lucia")]
        America_St_Lucia = 185,

        /// <summary>America/St_Thomas</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/St Thomas")]
        America_St_Thomas = 186,

        /// <summary>America/St_Vincent</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/St Vincent")]
        America_St_Vincent = 187,

        /// <summary>America/Swift_Current</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Swift Current")]
        America_Swift_Current = 188,

        /// <summary>America/Tegucigalpa</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Tegucigalpa")]
        America_Tegucigalpa = 189,

        /// <summary>America/Thule</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Thule")]
        America_Thule = 190,

        /// <summary>America/Thunder_Bay</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Thunder Bay")]
        America_Thunder_Bay = 191,

        /// <summary>America/Tijuana</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Tijuana")]
        America_Tijuana = 192,

        /// <summary>America/Toronto</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Toronto")]
        America_Toronto = 193,

        /// <summary>America/Tortola</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Tortola")]
        America_Tortola = 194,

        /// <summary>America/Vancouver</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Vancouver")]
        America_Vancouver = 195,

        /// <summary>America/Whitehorse</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Whitehorse")]
        America_Whitehorse = 196,

        /// <summary>America/Winnipeg</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Winnipeg")]
        America_Winnipeg = 197,

        /// <summary>America/Yakutat</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Yakutat")]
        America_Yakutat = 198,

        /// <summary>America/Yellowknife</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"America/Yellowknife")]
        America_Yellowknife = 199,

        /// <summary>Antarctica/Casey</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Antarctica/Casey")]
        Antarctica_Casey = 200,

        /// <summary>Antarctica/Davis</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Antarctica/Davis")]
        Antarctica_Davis = 201,

        /// <summary>Antarctica/DumontDUrville</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Antarctica/DumontDUrville")]
        Antarctica_DumontDUrville = 202,

        /// <summary>Antarctica/Macquarie</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Antarctica/Macquarie")]
        Antarctica_Macquarie = 203,

        /// <summary>Antarctica/Mawson</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Antarctica/Mawson")]
        Antarctica_Mawson = 204,

        /// <summary>Antarctica/McMurdo</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Antarctica/McMurdo")]
        Antarctica_McMurdo = 205,

        /// <summary>Antarctica/Palmer</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Antarctica/Palmer")]
        Antarctica_Palmer = 206,

        /// <summary>Antarctica/Rothera</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Antarctica/Rothera")]
        Antarctica_Rothera = 207,

        /// <summary>Antarctica/Syowa</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Antarctica/Syowa")]
        Antarctica_Syowa = 208,

        /// <summary>Antarctica/Troll</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Antarctica/Troll")]
        Antarctica_Troll = 209,

        /// <summary>Antarctica/Vostok</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Antarctica/Vostok")]
        Antarctica_Vostok = 210,

        /// <summary>Arctic/Longyearbyen</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Arctic/Longyearbyen")]
        Arctic_Longyearbyen = 211,

        /// <summary>Asia/Aden</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Aden")]
        Asia_Aden = 212,

        /// <summary>Asia/Almaty</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Almaty")]
        Asia_Almaty = 213,

        /// <summary>Asia/Amman</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Amman")]
        Asia_Amman = 214,

        /// <summary>Asia/Anadyr</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Anadyr")]
        Asia_Anadyr = 215,

        /// <summary>Asia/Aqtau</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Aqtau")]
        Asia_Aqtau = 216,

        /// <summary>Asia/Aqtobe</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Aqtobe")]
        Asia_Aqtobe = 217,

        /// <summary>Asia/Ashgabat</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Ashgabat")]
        Asia_Ashgabat = 218,

        /// <summary>Asia/Atyrau</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Atyrau")]
        Asia_Atyrau = 219,

        /// <summary>Asia/Baghdad</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Baghdad")]
        Asia_Baghdad = 220,

        /// <summary>Asia/Bahrain</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Bahrain")]
        Asia_Bahrain = 221,

        /// <summary>Asia/Baku</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Baku")]
        Asia_Baku = 222,

        /// <summary>Asia/Bangkok</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Bangkok")]
        Asia_Bangkok = 223,

        /// <summary>Asia/Barnaul</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Barnaul")]
        Asia_Barnaul = 224,

        /// <summary>Asia/Beirut</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Beirut")]
        Asia_Beirut = 225,

        /// <summary>Asia/Bishkek</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Bishkek")]
        Asia_Bishkek = 226,

        /// <summary>Asia/Brunei</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Brunei")]
        Asia_Brunei = 227,

        /// <summary>Asia/Chita</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Chita")]
        Asia_Chita = 228,

        /// <summary>Asia/Choibalsan</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Choibalsan")]
        Asia_Choibalsan = 229,

        /// <summary>Asia/Colombo</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Colombo")]
        Asia_Colombo = 230,

        /// <summary>Asia/Damascus</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Damascus")]
        Asia_Damascus = 231,

        /// <summary>Asia/Dhaka</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Dhaka")]
        Asia_Dhaka = 232,

        /// <summary>Asia/Dili</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Dili")]
        Asia_Dili = 233,

        /// <summary>Asia/Dubai</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Dubai")]
        Asia_Dubai = 234,

        /// <summary>Asia/Dushanbe</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Dushanbe")]
        Asia_Dushanbe = 235,

        /// <summary>Asia/Famagusta</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Famagusta")]
        Asia_Famagusta = 236,

        /// <summary>Asia/Gaza</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Gaza")]
        Asia_Gaza = 237,

        /// <summary>Asia/Hebron</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Hebron")]
        Asia_Hebron = 238,

        /// <summary>Asia/Ho_Chi_Minh</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Ho Chi Minh")]
        Asia_Ho_Chi_Minh = 239,

        /// <summary>Asia/Hong_Kong</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Hong Kong")]
        Asia_Hong_Kong = 240,

        /// <summary>Asia/Hovd</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Hovd")]
        Asia_Hovd = 241,

        /// <summary>Asia/Irkutsk</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Irkutsk")]
        Asia_Irkutsk = 242,

        /// <summary>Asia/Jakarta</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Jakarta")]
        Asia_Jakarta = 243,

        /// <summary>Asia/Jayapura</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Jayapura")]
        Asia_Jayapura = 244,

        /// <summary>Asia/Jerusalem</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Jerusalem")]
        Asia_Jerusalem = 245,

        /// <summary>Asia/Kabul</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Kabul")]
        Asia_Kabul = 246,

        /// <summary>Asia/Kamchatka</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Kamchatka")]
        Asia_Kamchatka = 247,

        /// <summary>Asia/Karachi</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Karachi")]
        Asia_Karachi = 248,

        /// <summary>Asia/Kathmandu</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Kathmandu")]
        Asia_Kathmandu = 249,

        /// <summary>Asia/Khandyga</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Khandyga")]
        Asia_Khandyga = 250,

        /// <summary>Asia/Kolkata</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Kolkata")]
        Asia_Kolkata = 251,

        /// <summary>Asia/Krasnoyarsk</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Krasnoyarsk")]
        Asia_Krasnoyarsk = 252,

        /// <summary>Asia/Kuala_Lumpur</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Kuala Lumpur")]
        Asia_Kuala_Lumpur = 253,

        /// <summary>Asia/Kuching</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Kuching")]
        Asia_Kuching = 254,

        /// <summary>Asia/Kuwait</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Kuwait")]
        Asia_Kuwait = 255,

        /// <summary>Asia/Macau</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Macau")]
        Asia_Macau = 256,

        /// <summary>Asia/Magadan</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Magadan")]
        Asia_Magadan = 257,

        /// <summary>Asia/Makassar</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Makassar")]
        Asia_Makassar = 258,

        /// <summary>Asia/Manila</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Manila")]
        Asia_Manila = 259,

        /// <summary>Asia/Muscat</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Muscat")]
        Asia_Muscat = 260,

        /// <summary>Asia/Nicosia</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Nicosia")]
        Asia_Nicosia = 261,

        /// <summary>Asia/Novokuznetsk</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Novokuznetsk")]
        Asia_Novokuznetsk = 262,

        /// <summary>Asia/Novosibirsk</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Novosibirsk")]
        Asia_Novosibirsk = 263,

        /// <summary>Asia/Omsk</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Omsk")]
        Asia_Omsk = 264,

        /// <summary>Asia/Oral</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Oral")]
        Asia_Oral = 265,

        /// <summary>Asia/Phnom_Penh</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Phnom Penh")]
        Asia_Phnom_Penh = 266,

        /// <summary>Asia/Pontianak</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Pontianak")]
        Asia_Pontianak = 267,

        /// <summary>Asia/Pyongyang</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Pyongyang")]
        Asia_Pyongyang = 268,

        /// <summary>Asia/Qatar</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Qatar")]
        Asia_Qatar = 269,

        /// <summary>Asia/Qostanay</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Qostanay")]
        Asia_Qostanay = 270,

        /// <summary>Asia/Qyzylorda</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Qyzylorda")]
        Asia_Qyzylorda = 271,

        /// <summary>Asia/Riyadh</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Riyadh")]
        Asia_Riyadh = 272,

        /// <summary>Asia/Sakhalin</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Sakhalin")]
        Asia_Sakhalin = 273,

        /// <summary>Asia/Samarkand</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Samarkand")]
        Asia_Samarkand = 274,

        /// <summary>Asia/Seoul</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Seoul")]
        Asia_Seoul = 275,

        /// <summary>Asia/Shanghai</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Shanghai")]
        Asia_Shanghai = 276,

        /// <summary>Asia/Singapore</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Singapore")]
        Asia_Singapore = 277,

        /// <summary>Asia/Srednekolymsk</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Srednekolymsk")]
        Asia_Srednekolymsk = 278,

        /// <summary>Asia/Taipei</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Taipei")]
        Asia_Taipei = 279,

        /// <summary>Asia/Tashkent</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Tashkent")]
        Asia_Tashkent = 280,

        /// <summary>Asia/Tbilisi</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Tbilisi")]
        Asia_Tbilisi = 281,

        /// <summary>Asia/Tehran</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Tehran")]
        Asia_Tehran = 282,

        /// <summary>Asia/Thimphu</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Thimphu")]
        Asia_Thimphu = 283,

        /// <summary>Asia/Tokyo</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Tokyo")]
        Asia_Tokyo = 284,

        /// <summary>Asia/Tomsk</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Tomsk")]
        Asia_Tomsk = 285,

        /// <summary>Asia/Ulaanbaatar</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Ulaanbaatar")]
        Asia_Ulaanbaatar = 286,

        /// <summary>Asia/Urumqi</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Urumqi")]
        Asia_Urumqi = 287,

        /// <summary>Asia/Ust_Nera</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Ust-Nera")]
        Asia_UstNera = 288,

        /// <summary>Asia/Vientiane</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Vientiane")]
        Asia_Vientiane = 289,

        /// <summary>Asia/Vladivostok</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Vladivostok")]
        Asia_Vladivostok = 290,

        /// <summary>Asia/Yakutsk</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Yakutsk")]
        Asia_Yakutsk = 291,

        /// <summary>Asia/Yangon</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Yangon")]
        Asia_Yangon = 292,

        /// <summary>Asia/Yekaterinburg</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Yekaterinburg")]
        Asia_Yekaterinburg = 293,

        /// <summary>Asia/Yerevan</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Asia/Yerevan")]
        Asia_Yerevan = 294,

        /// <summary>Atlantic/Azores</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Atlantic/Azores")]
        Atlantic_Azores = 295,

        /// <summary>Atlantic/Bermuda</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Atlantic/Bermuda")]
        Atlantic_Bermuda = 296,

        /// <summary>Atlantic/Canary</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Atlantic/Canary")]
        Atlantic_Canary = 297,

        /// <summary>Atlantic/Cape_Verde</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Atlantic/Cape Verde")]
        Atlantic_Cape_Verde = 298,

        /// <summary>Atlantic/Faroe</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Atlantic/Faroe")]
        Atlantic_Faroe = 299,

        /// <summary>Atlantic/Madeira</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Atlantic/Madeira")]
        Atlantic_Madeira = 300,

        /// <summary>Atlantic/Reykjavik</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Atlantic/Reykjavik")]
        Atlantic_Reykjavik = 301,

        /// <summary>Atlantic/South_Georgia</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Atlantic/South Georgia")]
        Atlantic_South_Georgia = 302,

        /// <summary>Atlantic/St_Helena</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Atlantic/St Helena")]
        Atlantic_St_Helena = 303,

        /// <summary>Atlantic/Stanley</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Atlantic/Stanley")]
        Atlantic_Stanley = 304,

        /// <summary>Australia/Adelaide</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Australia/Adelaide")]
        Australia_Adelaide = 305,

        /// <summary>Australia/Brisbane</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Australia/Brisbane")]
        Australia_Brisbane = 306,

        /// <summary>Australia/Broken_Hill</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Australia/Broken Hill")]
        Australia_Broken_Hill = 307,

        /// <summary>Australia/Currie</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Australia/Currie")]
        Australia_Currie = 308,

        /// <summary>Australia/Darwin</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Australia/Darwin")]
        Australia_Darwin = 309,

        /// <summary>Australia/Eucla</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Australia/Eucla")]
        Australia_Eucla = 310,

        /// <summary>Australia/Hobart</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Australia/Hobart")]
        Australia_Hobart = 311,

        /// <summary>Australia/Lindeman</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Australia/Lindeman")]
        Australia_Lindeman = 312,

        /// <summary>Australia/Lord_Howe</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Australia/Lord Howe")]
        Australia_Lord_Howe = 313,

        /// <summary>Australia/Melbourne</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Australia/Melbourne")]
        Australia_Melbourne = 314,

        /// <summary>Australia/Perth</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Australia/Perth")]
        Australia_Perth = 315,

        /// <summary>Australia/Sydney</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Australia/Sydney")]
        Australia_Sydney = 316,

        /// <summary>Europe/Amsterdam</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Amsterdam")]
        Europe_Amsterdam = 317,

        /// <summary>Europe/Andorra</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Andorra")]
        Europe_Andorra = 318,

        /// <summary>Europe/Astrakhan</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Astrakhan")]
        Europe_Astrakhan = 319,

        /// <summary>Europe/Athens</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Athens")]
        Europe_Athens = 320,

        /// <summary>Europe/Belgrade</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Belgrade")]
        Europe_Belgrade = 321,

        /// <summary>Europe/Berlin</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Berlin")]
        Europe_Berlin = 322,

        /// <summary>Europe/Bratislava</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Bratislava")]
        Europe_Bratislava = 323,

        /// <summary>Europe/Brussels</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Brussels")]
        Europe_Brussels = 324,

        /// <summary>Europe/Bucharest</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Bucharest")]
        Europe_Bucharest = 325,

        /// <summary>Europe/Budapest</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Budapest")]
        Europe_Budapest = 326,

        /// <summary>Europe/Busingen</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Busingen")]
        Europe_Busingen = 327,

        /// <summary>Europe/Chisinau</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Chisinau")]
        Europe_Chisinau = 328,

        /// <summary>Europe/Copenhagen</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Copenhagen")]
        Europe_Copenhagen = 329,

        /// <summary>Europe/Dublin</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Dublin")]
        Europe_Dublin = 330,

        /// <summary>Europe/Gibraltar</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Gibraltar")]
        Europe_Gibraltar = 331,

        /// <summary>Europe/Guernsey</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Guernsey")]
        Europe_Guernsey = 332,

        /// <summary>Europe/Helsinki</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Helsinki")]
        Europe_Helsinki = 333,

        /// <summary>Europe/Isle_of_Man</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Isle of Man")]
        Europe_Isle_of_Man = 334,

        /// <summary>Europe/Istanbul</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Istanbul")]
        Europe_Istanbul = 335,

        /// <summary>Europe/Jersey</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Jersey")]
        Europe_Jersey = 336,

        /// <summary>Europe/Kaliningrad</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Kaliningrad")]
        Europe_Kaliningrad = 337,

        /// <summary>Europe/Kiev</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Kiev")]
        Europe_Kiev = 338,

        /// <summary>Europe/Kirov</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Kirov")]
        Europe_Kirov = 339,

        /// <summary>Europe/Lisbon</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Lisbon")]
        Europe_Lisbon = 340,

        /// <summary>Europe/Ljubljana</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Ljubljana")]
        Europe_Ljubljana = 341,

        /// <summary>Europe/London</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/London")]
        Europe_London = 342,

        /// <summary>Europe/Luxembourg</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Luxembourg")]
        Europe_Luxembourg = 343,

        /// <summary>Europe/Madrid</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Madrid")]
        Europe_Madrid = 344,

        /// <summary>Europe/Malta</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Malta")]
        Europe_Malta = 345,

        /// <summary>Europe/Mariehamn</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Mariehamn")]
        Europe_Mariehamn = 346,

        /// <summary>Europe/Minsk</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Minsk")]
        Europe_Minsk = 347,

        /// <summary>Europe/Monaco</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Monaco")]
        Europe_Monaco = 348,

        /// <summary>Europe/Moscow</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Moscow")]
        Europe_Moscow = 349,

        /// <summary>Europe/Oslo</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Oslo")]
        Europe_Oslo = 350,

        /// <summary>Europe/Paris</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Paris")]
        Europe_Paris = 351,

        /// <summary>Europe/Podgorica</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Podgorica")]
        Europe_Podgorica = 352,

        /// <summary>Europe/Prague</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Prague")]
        Europe_Prague = 353,

        /// <summary>Europe/Riga</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Riga")]
        Europe_Riga = 354,

        /// <summary>Europe/Rome</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Rome")]
        Europe_Rome = 355,

        /// <summary>Europe/Samara</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Samara")]
        Europe_Samara = 356,

        /// <summary>Europe/San_Marino</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/San Marino")]
        Europe_San_Marino = 357,

        /// <summary>Europe/Sarajevo</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Sarajevo")]
        Europe_Sarajevo = 358,

        /// <summary>Europe/Saratov</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Saratov")]
        Europe_Saratov = 359,

        /// <summary>Europe/Simferopol</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Simferopol")]
        Europe_Simferopol = 360,

        /// <summary>Europe/Skopje</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Skopje")]
        Europe_Skopje = 361,

        /// <summary>Europe/Sofia</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Sofia")]
        Europe_Sofia = 362,

        /// <summary>Europe/Stockholm</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Stockholm")]
        Europe_Stockholm = 363,

        /// <summary>Europe/Tallinn</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Tallinn")]
        Europe_Tallinn = 364,

        /// <summary>Europe/Tirane</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Tirane")]
        Europe_Tirane = 365,

        /// <summary>Europe/Ulyanovsk</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Ulyanovsk")]
        Europe_Ulyanovsk = 366,

        /// <summary>Europe/Uzhgorod</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Uzhgorod")]
        Europe_Uzhgorod = 367,

        /// <summary>Europe/Vaduz</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Vaduz")]
        Europe_Vaduz = 368,

        /// <summary>Europe/Vatican</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Vatican")]
        Europe_Vatican = 369,

        /// <summary>Europe/Vienna</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Vienna")]
        Europe_Vienna = 370,

        /// <summary>Europe/Vilnius</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Vilnius")]
        Europe_Vilnius = 371,

        /// <summary>Europe/Volgograd</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Volgograd")]
        Europe_Volgograd = 372,

        /// <summary>Europe/Warsaw</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Warsaw")]
        Europe_Warsaw = 373,

        /// <summary>Europe/Zagreb</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Zagreb")]
        Europe_Zagreb = 374,

        /// <summary>Europe/Zaporozhye</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Zaporozhye")]
        Europe_Zaporozhye = 375,

        /// <summary>Europe/Zurich</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Europe/Zurich")]
        Europe_Zurich = 376,

        /// <summary>Indian/Antananarivo</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Indian/Antananarivo")]
        Indian_Antananarivo = 377,

        /// <summary>Indian/Chagos</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Indian/Chagos")]
        Indian_Chagos = 378,

        /// <summary>Indian/Christmas</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Indian/Christmas")]
        Indian_Christmas = 379,

        /// <summary>Indian/Cocos</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Indian/Cocos")]
        Indian_Cocos = 380,

        /// <summary>Indian/Comoro</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Indian/Comoro")]
        Indian_Comoro = 381,

        /// <summary>Indian/Kerguelen</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Indian/Kerguelen")]
        Indian_Kerguelen = 382,

        /// <summary>Indian/Mahe</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Indian/Mahe")]
        Indian_Mahe = 383,

        /// <summary>Indian/Maldives</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Indian/Maldives")]
        Indian_Maldives = 384,

        /// <summary>Indian/Mauritius</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Indian/Mauritius")]
        Indian_Mauritius = 385,

        /// <summary>Indian/Mayotte</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Indian/Mayotte")]
        Indian_Mayotte = 386,

        /// <summary>Indian/Reunion</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Indian/Reunion")]
        Indian_Reunion = 387,

        /// <summary>Pacific/Apia</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific/Apia")]
        Pacific_Apia = 388,

        /// <summary>Pacific/Auckland</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific/Auckland")]
        Pacific_Auckland = 389,

        /// <summary>Pacific/Bougainville</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific/Bougainville")]
        Pacific_Bougainville = 390,

        /// <summary>Pacific/Chatham</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific/Chatham")]
        Pacific_Chatham = 391,

        /// <summary>Pacific/Chuuk</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific/Chuuk")]
        Pacific_Chuuk = 392,

        /// <summary>Pacific/Easter</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific/Easter")]
        Pacific_Easter = 393,

        /// <summary>Pacific/Efate</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific/Efate")]
        Pacific_Efate = 394,

        /// <summary>Pacific/Enderbury</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific/Enderbury")]
        Pacific_Enderbury = 395,

        /// <summary>Pacific/Fakaofo</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific/Fakaofo")]
        Pacific_Fakaofo = 396,

        /// <summary>Pacific/Fiji</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific/Fiji")]
        Pacific_Fiji = 397,

        /// <summary>Pacific/Funafuti</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific/Funafuti")]
        Pacific_Funafuti = 398,

        /// <summary>Pacific/Galapagos</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific/Galapagos")]
        Pacific_Galapagos = 399,

        /// <summary>Pacific/Gambier</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific/Gambier")]
        Pacific_Gambier = 400,

        /// <summary>Pacific/Guadalcanal</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific/Guadalcanal")]
        Pacific_Guadalcanal = 401,

        /// <summary>Pacific/Guam</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific/Guam")]
        Pacific_Guam = 402,

        /// <summary>Pacific/Honolulu</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific/Honolulu")]
        Pacific_Honolulu = 403,

        /// <summary>Pacific/Kiritimati</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific/Kiritimati")]
        Pacific_Kiritimati = 404,

        /// <summary>Pacific/Kosrae</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific/Kosrae")]
        Pacific_Kosrae = 405,

        /// <summary>Pacific/Kwajalein</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific/Kwajalein")]
        Pacific_Kwajalein = 406,

        /// <summary>Pacific/Majuro</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific/Majuro")]
        Pacific_Majuro = 407,

        /// <summary>Pacific/Marquesas</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific/Marquesas")]
        Pacific_Marquesas = 408,

        /// <summary>Pacific/Midway</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific/Midway")]
        Pacific_Midway = 409,

        /// <summary>Pacific/Nauru</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific/Nauru")]
        Pacific_Nauru = 410,

        /// <summary>Pacific/Niue</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific/Niue")]
        Pacific_Niue = 411,

        /// <summary>Pacific/Norfolk</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific/Norfolk")]
        Pacific_Norfolk = 412,

        /// <summary>Pacific/Noumea</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific/Noumea")]
        Pacific_Noumea = 413,

        /// <summary>Pacific/Pago_Pago</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific/Pago Pago")]
        Pacific_Pago_Pago = 414,

        /// <summary>Pacific/Palau</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific/Palau")]
        Pacific_Palau = 415,

        /// <summary>Pacific/Pitcairn</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific/Pitcairn")]
        Pacific_Pitcairn = 416,

        /// <summary>Pacific/Pohnpei</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific/Pohnpei")]
        Pacific_Pohnpei = 417,

        /// <summary>Pacific/Port_Moresby</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific/Port Moresby")]
        Pacific_Port_Moresby = 418,

        /// <summary>Pacific/Rarotonga</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific/Rarotonga")]
        Pacific_Rarotonga = 419,

        /// <summary>Pacific/Saipan</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific/Saipan")]
        Pacific_Saipan = 420,

        /// <summary>Pacific/Tahiti</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific/Tahiti")]
        Pacific_Tahiti = 421,

        /// <summary>Pacific/Tarawa</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific/Tarawa")]
        Pacific_Tarawa = 422,

        /// <summary>Pacific/Tongatapu</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific/Tongatapu")]
        Pacific_Tongatapu = 423,

        /// <summary>Pacific/Wake</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific/Wake")]
        Pacific_Wake = 424,

        /// <summary>Pacific/Wallis</summary>
        [System.Runtime.Serialization.EnumMember(Value = @"Pacific/Wallis")]
        Pacific_Wallis = 425,
    }
}
