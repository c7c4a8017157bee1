/// <summary>
/// Pipe mouth kinds: Scenes puts Doc on a pipe's top and Ngang on its left face.
/// </summary>
public enum TypeMatCong {
	Ngang,
	Doc
}
