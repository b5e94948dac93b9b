<?xml version="1.0" encoding="UTF-8"?>
<!-- Urzędowe poświadczenie odbioru (Potwierdzenie) jako strona HTML do wydruku. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="UTF-8"/>

  <xsl:template match="/">
    <xsl:variable name="p" select="/*[local-name() = 'Potwierdzenie']"/>
    <html>
      <head><title>Urzędowe Poświadczenie Odbioru</title></head>
      <body>
        <h2>Urzędowe Poświadczenie Odbioru dokumentu elektronicznego</h2>
        <table border="1" cellspacing="0" cellpadding="4">
          <tr><td>Numer referencyjny</td><td><xsl:value-of select="$p/*[local-name() = 'NumerReferencyjny']"/></td></tr>
          <tr><td>Data wpłynięcia dokumentu</td><td><xsl:value-of select="$p/*[local-name() = 'DataWplyniecia']"/></td></tr>
          <tr><td>Kod formularza</td><td><xsl:value-of select="$p/*[local-name() = 'KodFormularza']"/></td></tr>
          <tr><td>NIP</td><td><xsl:value-of select="$p/*[local-name() = 'NIP']"/></td></tr>
          <tr><td>Skrót dokumentu</td><td><xsl:value-of select="$p/*[local-name() = 'SkrotDokumentu']"/></td></tr>
        </table>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
