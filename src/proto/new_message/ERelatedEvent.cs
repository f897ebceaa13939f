namespace proto.new_message
{
	/// <summary>
	/// Events of s2c_marchinging_related_event_notify (a march aimed at the player). SARRIVE is the
	/// arrival, numbered like the arrival event 0 of s2c_marchinging_event_notify.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"ERelatedEvent")]
	public enum ERelatedEvent
	{
		[global::ProtoBuf.ProtoEnum(Name = @"SARRIVE", Value = 0)]
		SARRIVE = 0
	}
}
