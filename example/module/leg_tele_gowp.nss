// Placeholder for the teleport system script leg_tele_gowp.
void main()
{
}
