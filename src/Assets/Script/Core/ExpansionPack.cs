/// <summary>
/// Expansion pack states: Missing is -1, below None (0), then Downloaded and Installed; a
/// parameterless callback delegate follows.
/// </summary>
public enum ExpansionPackStateType
{
	Missing = -1,
	None = 0,
	Downloaded = 1,
	Installed = 2,
}

public delegate void CounterHandle();
