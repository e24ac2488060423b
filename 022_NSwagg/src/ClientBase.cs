namespace NSwagg
{
    public partial class Client
    {
    }
}
