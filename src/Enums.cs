/// <summary>
/// Plain value sets: character movement states, cloud region codes, a flags form of the regions
/// with one bit each so they can be combined, connection states and authentication types.
/// </summary>
public enum CharacterState {
	Idle = 0,
	Walking = 1,
	Trotting = 2,
	Running = 3,
	Jumping = 4,
}

public enum CloudRegionCode {
	eu = 0,
	us = 1,
	asia = 2,
	jp = 3,
	au = 5,
	none = 4,
}

[System.Flags]
public enum CloudRegionFlag {
	eu = 1,
	us = 2,
	asia = 4,
	jp = 8,
	au = 16,
}

public enum ConnectionState {
	Disconnected = 0,
	Connecting = 1,
	Connected = 2,
	Disconnecting = 3,
	InitializingApplication = 4,
}

public enum CustomAuthenticationType : byte {
	Custom = 0,
	Steam = 1,
	Facebook = 2,
	None = 255,
}
