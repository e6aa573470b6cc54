/// <summary>
/// Script attached to item Prefab of the PlayFab friends list that FriendsManager builds.
/// A friend row holds the same profile (_usernameString, _facebookID, _playfabID, _profilePic)
/// as a 'Gift Friends' row, so it is one: SendLifesManager copies these fields into its
/// LifeFriendItem rows, and LevelLeaderboards/InboxManager rows take the picture from here.
/// </summary>
public class FriendItemPF : LifeFriendItem
{
}
