/*
 * Three picker kinds: date only, date and time, or time only.
 */
namespace DevexpressGenericDialogs.Model
{
    public enum DatePickerType
    {
        Date,
        DateTime,
        Time
    }
}
