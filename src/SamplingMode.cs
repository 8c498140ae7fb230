namespace TransponderReport
{
    public enum SamplingMode
    {
        /// <summary>
        /// First member, so it is the default value.
        /// </summary>
        Quadrature,
        DirectSamplingI,
        DirectSamplingQ
    }
}
