// Stand-in for CommunityToolkit.Maui: the expression reader behind MultiMathExpressionConverter.
using System.Globalization;

namespace CommunityToolkit.Maui.Converters;

/// <summary>
/// Recursive descent over: expression = term {(+|-) term}; term = factor {(*|/) factor};
/// factor = -factor | (expression) | number | xN.
/// </summary>
internal sealed class MathExpression
{
    private readonly string _text;
    private readonly double[] _variables;
    private int _position;

    public MathExpression(string text, double[] variables)
    {
        _text = text;
        _variables = variables;
    }

    public double Evaluate()
    {
        _position = 0;
        var result = ReadExpression();
        SkipSpaces();

        if (_position != _text.Length)
        {
            throw new FormatException($"Unexpected '{_text[_position]}' at {_position} in \"{_text}\".");
        }

        return result;
    }

    private double ReadExpression()
    {
        var result = ReadTerm();
        while (true)
        {
            if (TryRead('+'))
            {
                result += ReadTerm();
            }
            else if (TryRead('-'))
            {
                result -= ReadTerm();
            }
            else
            {
                return result;
            }
        }
    }

    private double ReadTerm()
    {
        var result = ReadFactor();
        while (true)
        {
            if (TryRead('*'))
            {
                result *= ReadFactor();
            }
            else if (TryRead('/'))
            {
                result /= ReadFactor();
            }
            else
            {
                return result;
            }
        }
    }

    private double ReadFactor()
    {
        if (TryRead('-'))
        {
            return -ReadFactor();
        }

        if (TryRead('('))
        {
            var inner = ReadExpression();
            if (!TryRead(')'))
            {
                throw new FormatException($"Missing ')' in \"{_text}\".");
            }

            return inner;
        }

        SkipSpaces();
        if (_position < _text.Length && _text[_position] == 'x')
        {
            _position++;
            var index = (int)ReadNumber();
            if (index >= _variables.Length)
            {
                throw new FormatException($"x{index} has no bound value in \"{_text}\".");
            }

            return _variables[index];
        }

        // Any other factor must be a number, so functions such as abs or sqrt and constants such
        // as pi, which the toolkit reads, throw a FormatException here; ^ and %, also toolkit
        // operators, are left unread and make Evaluate throw.
        return ReadNumber();
    }

    private double ReadNumber()
    {
        SkipSpaces();
        var start = _position;
        while (_position < _text.Length && (char.IsDigit(_text[_position]) || _text[_position] == '.'))
        {
            _position++;
        }

        if (start == _position)
        {
            throw new FormatException($"A number is expected at {start} in \"{_text}\".");
        }

        return double.Parse(_text.AsSpan(start, _position - start), NumberStyles.Float, CultureInfo.InvariantCulture);
    }

    private bool Peek(char symbol)
    {
        SkipSpaces();
        return _position < _text.Length && _text[_position] == symbol;
    }

    private bool TryRead(char symbol)
    {
        if (!Peek(symbol))
        {
            return false;
        }

        _position++;
        return true;
    }

    private void SkipSpaces()
    {
        while (_position < _text.Length && char.IsWhiteSpace(_text[_position]))
        {
            _position++;
        }
    }
}
