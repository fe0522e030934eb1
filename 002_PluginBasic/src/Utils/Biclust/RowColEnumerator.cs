namespace Utils.Biclust {
}
