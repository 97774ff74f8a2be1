/*
 * Holds one evaluation's input text, normalized for parsing, together with the original text, a
 * muted flag and the resulting Value.
 */
using System;
using System.Collections.Generic;
namespace YAMP
{
    public class Context
    {
        #region Members
        private string _original;
        private string _input;
        private Value _output;
        private bool _isMuted;
        #endregion

        #region ctor
        public Context(string input)
        {
            Input = input;
            Output = Value.Empty;
        }
        #endregion

        #region Properties

        public string Input
        {
            get { return _input; }
            // Null, empty or space-only input becomes "0"; one trailing semicolon is stripped and
            // marks the context muted. Example: "x = 3;" gives Input "x = 3" and IsMuted true,
            // while ";" gives "0" and IsMuted true.
            set
            {
                _original = value;
                if (String.IsNullOrEmpty(value))
                    _input = "0";
                else
                {
                    _input = value;

                    if (_input.EndsWith(";"))
                    {
                        _input = _input.Remove(_input.Length - 1);
                        _isMuted = true;
                    }
                    if (_input.Replace(" ", String.Empty).Length == 0)
                        _input = "0";
                }
            }
        }
        public bool IsMuted { get { return _isMuted; } }
        public string Original { get { return _original; } }
        public Value Output { get { return _output; } set { _output = value; } }

        #endregion
    }
}
