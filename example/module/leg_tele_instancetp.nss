// Placeholder for the teleport system script leg_tele_instancetp.
void main()
{
}
