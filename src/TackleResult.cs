public enum TackleResult
{
    Success,
    Failure
}
