namespace FACore.E90
{
}
