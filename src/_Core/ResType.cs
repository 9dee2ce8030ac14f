// Indices into the goods arrays of BLD (Tov, TovVIRT, TovMax, Tov_REQ, Tov_PROD).
public enum ResType
{
	Metall = 0, // USER_UI.2.cs:192 Tov_REQ[0] = BuildPrice_Metal; Shuttle.cs:263 i4 == 0 -> SalePortalMATTER
	Water = 1, // Shuttle.cs:261 i4 == 1 -> SalePortalWATER; TERRA.cs:1221 water consumption takes Tov[1]
	Zerno = 2, // USER_UI.cs[Assets/Scripts]:168 BuildPrice_Zerno = BuildPrice_Food; Shuttle.cs:260 i4 == 2 -> SalePortalFOOD; TERRA.cs:1205 food consumption takes Tov[2]
	PumpCrystall = 5, // USER_UI.2.cs:193 Tov_REQ[5] = BuildPrice_Accum; Shuttle.cs:259 i4 == 5 -> SalePortalACCUM
	Engine = 6, // USER_UI.2.cs:194 Tov_REQ[6] = BuildPrice_Engine; Shuttle.cs:257 i4 == 6 -> SalePortalENGINE
	ZernoGrapes = 11, // Shuttle.cs:266 i4 == 11 -> SalePortalGRAPE
	ZernoSalad = 12, // Shuttle.cs:264 i4 == 12 -> SalePortalSALAD; Campain.cs:1228-1231 SaladGlobal == 0 -> Tov[12] += 2
	ZernoFruit = 13, // Shuttle.cs:265 i4 == 13 -> SalePortalAPPLE
	// GUESS: the nine goods below are used only at USER_UI.cs[Build_Assets]:273-281 (set to 0 in free build).
	// They take the nine goods slots 20..28 (FabricCup.cs:17 sums Tov[20..28]; grader.cs:17-41 reads Tov_PROD[20..22]),
	// in the order of those lines; 3, 4, 7, 8, 9, 14 are goods with other known uses (TERRA.cs:1239-1404, Shuttle.cs:45).
	Light = 20,
	Food = 21,
	PowerFood = 22,
	AntiPrion = 23,
	NaftoVosp = 24,
	PerPrizmChange = 25,
	ComboFood = 26,
	ColonyCore = 27,
	Soap = 28
}
