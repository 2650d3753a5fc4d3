// Stand-in for InputSimulator (WindowsInput): the keyboard device is not simulated; text and key presses go to the focused WPF element as WPF input events.
using System.Windows;
using System.Windows.Input;
using WindowsInput.Native;

namespace WindowsInput
{
    public class InputSimulator
    {
        public KeyboardSimulator Keyboard { get; } = new KeyboardSimulator();
    }

    public class KeyboardSimulator
    {
        /// <summary>Sends <paramref name="character"/> as text input (PreviewTextInput, then TextInput) to the focused element.</summary>
        public void TextEntry(char character)
        {
            TextCompositionManager.StartComposition(new TextComposition(InputManager.Current, Keyboard.FocusedElement, character.ToString()));
        }

        /// <summary>Raises PreviewKeyDown on the focused element and, when that is not handled, KeyDown.</summary>
        public void KeyDown(VirtualKeyCode keyCode)
        {
            if (Keyboard.FocusedElement is UIElement target)
            {
                Key key = KeyInterop.KeyFromVirtualKey((int)keyCode);
                PresentationSource source = PresentationSource.FromVisual(target);
                var preview = new KeyEventArgs(Keyboard.PrimaryDevice, source, 0, key) { RoutedEvent = Keyboard.PreviewKeyDownEvent };
                target.RaiseEvent(preview);
                if (!preview.Handled)
                {
                    target.RaiseEvent(new KeyEventArgs(Keyboard.PrimaryDevice, source, 0, key) { RoutedEvent = Keyboard.KeyDownEvent });
                }
            }
        }

        /// <summary>Raises the key down events as <see cref="KeyDown"/> does, then PreviewKeyUp and, when that is not handled, KeyUp.</summary>
        public void KeyPress(VirtualKeyCode keyCode)
        {
            KeyDown(keyCode);
            if (Keyboard.FocusedElement is UIElement target)
            {
                var preview = new KeyEventArgs(Keyboard.PrimaryDevice, PresentationSource.FromVisual(target), 0, KeyInterop.KeyFromVirtualKey((int)keyCode)) { RoutedEvent = Keyboard.PreviewKeyUpEvent };
                target.RaiseEvent(preview);
                if (!preview.Handled)
                {
                    target.RaiseEvent(new KeyEventArgs(Keyboard.PrimaryDevice, preview.InputSource, 0, preview.Key) { RoutedEvent = Keyboard.KeyUpEvent });
                }
            }
        }
    }
}
