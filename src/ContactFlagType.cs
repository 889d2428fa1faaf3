/// <summary>
/// What the player can know about a contact; All is every detail, familiarity none of them.
/// </summary>
public enum ContactFlagType {
	All,
	Name,
	Number,
	Image,
	Address,
	Company,
	Job,
	familiarity
}
