/// <summary>
/// Level difficulty as levelDifficulty holds it (1 to 3).
/// </summary>
public enum GameDifficulty {
	Normal = 1,
	Experienced = 2,
	Insane = 3
}

/// <summary>
/// Slots of arracksLastTime for the fairy and force ball attacks; slot 5 is the nut.
/// </summary>
public enum fairSpecialAttacksIds {
	Fair = 0,
	ForceBallSpread = 1,
	ForceBallSpear = 2
}

/// <summary>
/// Slots of arracksLastTime for the fireball attacks.
/// </summary>
public enum fireBallAttacksIds {
	FireballArsen = 3,
	FireballSlow = 4
}
