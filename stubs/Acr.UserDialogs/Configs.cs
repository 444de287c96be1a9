// Stands in for Acr.UserDialogs' ToastConfig, PromptConfig and PromptResult, and the enums the
// app passes to them.
using System;

namespace Acr.UserDialogs
{
    /// <summary>
    /// Holds only what UserDialogsImpl reads: a toast's message and a prompt's settings.
    /// </summary>
    public enum ToastPosition
    {
        Top
    }

    public enum InputType
    {
        Number
    }

    public enum MaskType
    {
        Black,
        None
    }

    public class ToastConfig
    {
        public ToastConfig(string message)
        {
            Message = message;
        }

        internal string Message { get; }

        // A toast is one console line, so it has no duration or position to keep.
        public ToastConfig SetDuration(TimeSpan duration) => this;

        public ToastConfig SetPosition(ToastPosition position) => this;
    }

    public class PromptConfig
    {
        /// <summary>
        /// Internal and set only through the Set methods; in Acr.UserDialogs these properties are
        /// public and settable.
        /// </summary>
        internal string Message { get; private set; }
        internal string Text { get; private set; }
        internal int? MaxLength { get; private set; }
        internal InputType? InputType { get; private set; }

        public PromptConfig SetMessage(string message)
        {
            Message = message;
            return this;
        }

        public PromptConfig SetText(string text)
        {
            Text = text;
            return this;
        }

        public PromptConfig SetMaxLength(int maxLength)
        {
            MaxLength = maxLength;
            return this;
        }

        public PromptConfig SetInputMode(InputType inputType)
        {
            InputType = inputType;
            return this;
        }
    }

    public class PromptResult
    {
        public PromptResult(bool ok, string value)
        {
            Ok = ok;
            Value = value;
        }

        public bool Ok { get; }
        public string Value { get; }
    }
}
