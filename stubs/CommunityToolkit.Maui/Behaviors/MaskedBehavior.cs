// Stand-in for CommunityToolkit.Maui: formats typed text into a mask such as "XXXX XXXX".
namespace CommunityToolkit.Maui.Behaviors;

/// <summary>
/// Each UnmaskedCharacter in Mask takes one typed character; every other mask character is a
/// literal put in by the behavior. Typed literals are dropped and put back in their places, and text
/// beyond the mask is cut. Deleting the character after a literal also removes the literal.
/// </summary>
public class MaskedBehavior : Behavior<InputView>
{
    public static readonly BindableProperty MaskProperty =
        BindableProperty.Create(nameof(Mask), typeof(string), typeof(MaskedBehavior),
            propertyChanged: (bindable, _, _) => ((MaskedBehavior)bindable).ApplyMask());

    public static readonly BindableProperty UnmaskedCharacterProperty =
        BindableProperty.Create(nameof(UnmaskedCharacter), typeof(char), typeof(MaskedBehavior), 'X',
            propertyChanged: (bindable, _, _) => ((MaskedBehavior)bindable).ApplyMask());

    private InputView? _view;

    public string? Mask
    {
        get => (string?)GetValue(MaskProperty);
        set => SetValue(MaskProperty, value);
    }

    public char UnmaskedCharacter
    {
        get => (char)GetValue(UnmaskedCharacterProperty);
        set => SetValue(UnmaskedCharacterProperty, value);
    }

    protected override void OnAttachedTo(InputView bindable)
    {
        base.OnAttachedTo(bindable);
        _view = bindable;
        _view.TextChanged += OnTextChanged;
        ApplyMask();
    }

    protected override void OnDetachingFrom(InputView bindable)
    {
        bindable.TextChanged -= OnTextChanged;
        _view = null;
        base.OnDetachingFrom(bindable);
    }

    private void OnTextChanged(object? sender, TextChangedEventArgs e) => ApplyMask();

    private void ApplyMask()
    {
        if (_view is null || string.IsNullOrEmpty(Mask) || string.IsNullOrEmpty(_view.Text))
        {
            return;
        }

        var masked = Format(_view.Text, Mask, UnmaskedCharacter);
        // The masked text masks to itself, so the TextChanged this raises changes nothing more.
        if (masked != _view.Text)
        {
            _view.Text = masked;
        }
    }

    private static string Format(string text, string mask, char unmaskedCharacter)
    {
        var literals = mask.Where(character => character != unmaskedCharacter).ToHashSet();
        var typed = text.Where(character => !literals.Contains(character)).ToArray();

        var result = new System.Text.StringBuilder(mask.Length);
        var typedIndex = 0;
        for (var maskIndex = 0; maskIndex < mask.Length && typedIndex < typed.Length; maskIndex++)
        {
            result.Append(mask[maskIndex] == unmaskedCharacter ? typed[typedIndex++] : mask[maskIndex]);
        }

        return result.ToString();
    }
}
