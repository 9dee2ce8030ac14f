// Indices into the goods arrays of BLD (Tov, TovVIRT, TovMax, Tov_REQ, Tov_PROD).
public enum ResType
{
	Metall = 0,
	Water = 1,
	Zerno = 2,
	PumpCrystall = 5,
	Engine = 6,
	ZernoGrapes = 11,
	ZernoSalad = 12,
	ZernoFruit = 13,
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
