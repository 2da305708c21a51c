/*
 * Declares an empty class with no fields or methods.
 */
namespace WindowsFormsApplication1
{
    class read_buf
    {
    }
}
