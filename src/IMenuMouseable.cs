/// <summary>
/// A screen or button whose LittleMenu a mouse can hover and click (see MouseableButton).
/// </summary>
public interface IMenuMouseable {
    LittleMenu mouseableLittleMenu { get; }
}
