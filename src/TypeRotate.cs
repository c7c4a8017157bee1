/// <summary>
/// Set on the shield's ShieldRotate; Scenes uses only left.
/// </summary>
public enum TypeRotate {
	left,
	right
}
