/*
 * Carries the cards and server response that the group lesson result screen reads back from the
 * scene manager, with the card both before and after the lesson.
 */
using NetworkModel;

public class GroupLessonResultLoadParameter : ISceneLoadParameter
{
	public GroupLessonResultLoadParameter(UserCard oldCard, UserCard newCard, UserCard[] partners, ResGroupLessonResult res)
	{
		OldCard = oldCard;
		NewCard = newCard;
		Partners = partners;
		Res = res;
    }
	public UserCard OldCard { get; private set; }

	public UserCard NewCard { get; private set; }

	public UserCard[] Partners { get; private set; }

	public ResGroupLessonResult Res { get; private set; }
}
