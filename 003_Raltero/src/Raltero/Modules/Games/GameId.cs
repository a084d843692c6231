namespace Raltero.Modules.Games
{
    // The lobby's game ids that are C# names (pelvonia.empress_of_time is not one, so it is left out).
    public enum GameId
    {
        stars_and_sevens,
        buffalo,
        wild_savanna,
        diamond,
        jackpot_boogie,
        jackpot_party,
        spk_classic777,
        wof3d,
        wof_classic,
        wof_vegas,
        wof10x,
        rocknreel,
        riches_of_egypt,
        christmas_magic,
        dond_slots,
        wild_kingdom,
        magic_money,
        monte_carlo,
        belvinia,
        fenderrio,
        ixnolio,
        ixdefen,
        classic_bingo,
        video_bingo,
        videoPoker,
        deucesWild,
        outlawPoker
    }
}
