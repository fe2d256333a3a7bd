/// <summary>
/// Declares enums for band mode, send behaviour and speaker mode.
/// </summary>
public enum BandMode
{
	Narrow = 0,
	Wide = 1,
}

public enum SendBehavior
{
	Constant = 0,
	RecordThenSend = 1,
}

public enum SpeakerMode
{
	Local = 0,
	Remote = 1,
}
