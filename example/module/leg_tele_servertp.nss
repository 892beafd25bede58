// Placeholder for the teleport system script leg_tele_servertp.
void main()
{
}
