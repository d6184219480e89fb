/// <summary>
/// Row data for one card type in the potential list: the card's id and type, leader skill name and
/// description, gauge fill amount, whether the master has type potential (TypePotential above 0)
/// and whether a type change is allowed. IsCurrentType and TypeChangeCallback are public fields set
/// outside the constructor; PotentialNode uses them for the button state and the tap handler.
/// </summary>
public class PotentialListData : IListData
{
	#region public members

	public bool IsSelected { get; set; }

	public bool IsPickuped { get; set; }

	public int CardId { get; private set; }

	public int CardTypeId { get; private set; }

	public string LeaderSkillName { get; private set; }

	public string LeaderSkillDescription { get; private set; }

	public float FillAmount { get; private set; }

	public bool HasTypeChange { get; private set; }

	public bool CanTypeChange { get; private set; }

	public System.Action TypeChangeCallback;

	public bool IsCurrentType;
	#endregion

	#region constructors

	public PotentialListData(CardMaster master, float fillAmount, bool canChangeType)
	{
		this.IsSelected = false;
		this.IsPickuped = false;
		this.CardId = master.CardId;
		this.CardTypeId = master.CardTypeId;
		this.LeaderSkillName = master.SkillLeaderMaster.SkillName;
		this.LeaderSkillDescription = master.SkillLeaderMaster.Description;
		this.FillAmount = fillAmount;
		this.HasTypeChange = master.TypePotential > 0;
		this.CanTypeChange = canChangeType;
	}

	#endregion
}
