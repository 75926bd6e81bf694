namespace StarSharp
{
    using System;
    
    /// <summary>
    /// Controls how the reader treats an empty line.
    /// </summary>
    public enum EmptyLineBehavior
    {
        NoColumns,
        /// <summary>
        /// returns one coumun with <see cref="String.Empty"/> as the string value.
        /// </summary>
        EmptyColumn,
        Ignore,
        EndOfFile

    }


}
